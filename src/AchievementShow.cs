/*
 * Shows queued messages in a pop-up, one after another, through the single live instance that
 * Awake registers and OnDestroy clears. Show(string) turns the codes "#1" to "#3" into localized
 * text and passes any other text through unchanged. The static Show pushes an icon ID and text
 * pair, then turns the pop-up on. Update shows one pair every showTime seconds until fewer than
 * two entries remain, then hides the pop-up.
 */
using UnityEngine;

public class AchievementShow : MonoBehaviour {
	
	public GameObject icon;
	public TextMesh text;
	[System.NonSerializedAttribute]
	private static AchievementShow _this;
	
	public float showTime = 2;
	UnityScript.Lang.Array _queue = new UnityScript.Lang.Array();
	float _time;
	
	public virtual void  Awake () {
		_this = this;
	}
	
	public virtual void  OnDestroy () {
		_this = null;
	}
	
	/// <summary>
	/// Shows the queued messages one at a time, each for showTime, and hides when none is left.
	/// </summary>
	public virtual void  Update () {
		// The next pair is shown once the timer reaches zero or below; with showTime 2, each
		// message stays up about two seconds.
		if (_time > 0) {
			_time -= Time.deltaTime;
			if (_time > 0)
				return;
		}
		if (_queue.length >= 2) {
			// The icon's entry comes first; the pop-up has one icon.
			_queue.RemoveAt(0);
			text.text = (string)_queue[0];
			_queue.RemoveAt(0);
			_time = showTime;
		} else {
			renderer.enabled = false;
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  Show ( string text  ) {
		switch(text){
		case "#1":
			text = !Localization.IsRussian() ? "You score was posted" : "Ваше сообщение отправлено";
			break;
		case "#2":
			text = !Localization.IsRussian() ? "Can not post" :"Не возможно отправить";
			break;
		case "#3":
			text = !Localization.IsRussian() ? "Already posted" : "Уже отправлено";
			break;
		}
		Show(0, text);
	}
	
	public static void  Show ( int iconID, string text  ) {
		if(!_this)
			return;
		_this._queue.Push(iconID);
		_this._queue.Push(text.Replace(" ", "_"));
		
		_this.gameObject.SetActiveRecursively(true);
		_this.renderer.enabled = true;
		var startPos = _this.transform.localPosition;
		startPos.y = 0.12f;
		_this.transform.localPosition = startPos;
	}
}
