using UnityEngine;

/// <summary>
/// The main menu, drawn by the camera it sits on: the player's name, the cups of the gold
/// achievements, and buttons that play their press and release when touched.
/// </summary>
public class MainMenu : Base3dMenu {
	
	static public bool showCup = false;
	
	public TextMesh playerName;
	// Cups of the gold achievements 7 to 12.
	public GameObject[] cups;
	public GameObject[] buttons;
	
	[System.NonSerializedAttribute]
	private static MainMenu _this;
	
	public virtual void Awake () {
		_this = this;
	}
	
	public virtual void OnDestroy () {
		if (_this == this)
			_this = null;
	}
	
	public virtual void Start () {
		_layer = gameObject.layer;
		SetLayerRecursively(gameObject, _layer);
		playerName.text = PlayerProgressDemolition.GetPlayerName();
		SetCups();
	}
	
	public virtual void Update () {
		if (_waiting) return;
		Vector2 touch = IsClick();
		if (touch == Vector2.zero) return;
		foreach (GameObject btn in buttons) {
			if (IsHit(btn, touch)) {
				_waiting = true;
				StartCoroutine(ClickButton(btn));
				return;
			}
		}
	}
	
	private bool IsHit (GameObject btn, Vector2 touch) {
		Vector3 size = btn.GetComponent<BoxCollider>().size * 0.5f;
		Vector3 a = camera.WorldToScreenPoint(btn.transform.TransformPoint(-size));
		Vector3 b = camera.WorldToScreenPoint(btn.transform.TransformPoint(size));
		return touch.x >= Mathf.Min(a.x, b.x) && touch.x <= Mathf.Max(a.x, b.x) && touch.y >= Mathf.Min(a.y, b.y) && touch.y <= Mathf.Max(a.y, b.y);
	}
	
	public static void SetPlayerName (string name) {
		PlayerProgressDemolition.SetPlayerName(name);
		if (_this)
			_this.playerName.text = PlayerProgressDemolition.GetPlayerName();
	}
	
	public static void SetCups () {
		if (!_this) return;
		for (int i = 0; i < _this.cups.Length; i++)
			_this.cups[i].SetActiveRecursively(PlayerProgress.IsUnlockAchievement(7 + i));
	}
}
