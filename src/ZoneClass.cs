/*
 * Trigger zones that count the objects entering them and react. Each zone adds to its type's total
 * in the shared AcivatedStruct when it starts. An entry adds to the activated count and plays any
 * effects with camera shake, then fails the level for red, destroys the zone at once when it has
 * an emitter, or otherwise fades the zone out over one second. Reset must run before zones start
 * so the shared counters exist.
 */
using UnityEngine;

public class AcivatedStruct {
	public int greenCount = 0;
	public int goldCount = 0;
	public int redCount = 0;
	public int greenActivatedCount = 0;
	public int goldActivatedCount = 0;
	public int redActivatedCount = 0;
	/// <summary>
	/// Red shows only the total zone count, with no activations.
	/// </summary>
	public override string ToString() {
		string str = "AcivatedStruct:";
		str += " red = " + redCount;
		str += ", green = " + greenActivatedCount + "/" + greenCount;
		str += ", gold = " + goldActivatedCount + "/" + goldCount + ".";
		return str;
	}
}

public class ZoneClass : MonoBehaviour {
	
	static private LevelGame _level;
	static public AcivatedStruct activatedCount;
	
	[HideInInspector]
	public ZONE_TYPE type = ZONE_TYPE.DEFAULT;
	[HideInInspector]
	public ParticleEmitter fx;
	[HideInInspector]
	public Sound sound;
	[HideInInspector]
	public AnimObjectEditorClass animObject;
	[HideInInspector]
	public Renderer circleRenderer;
	[HideInInspector]
	public UnityScript.Lang.Array objectsToDestroy;
	private float _fadeOutTime;
	static public void Reset() {
		activatedCount = new AcivatedStruct();
	} 

	public void Awake () {
		_level = GameObject.FindObjectOfType(typeof(LevelGame)) as LevelGame;
	}

	public void Start () {
		switch(type) {
		case ZONE_TYPE.RED : activatedCount.redCount++; break;
		case ZONE_TYPE.GREEN : activatedCount.greenCount++; break;
		case ZONE_TYPE.GOLD : activatedCount.goldCount++; break;
		}
		if (fx) {
			// The explosion sound is made now but deactivated and reparented, then switched on
			// when the zone fires. It is null while sound is off.
			sound = Sound.Explode(transform.position, BOMB_TYPE.DEFAULT);
			if (sound) {
				sound.gameObject.active = false;
				sound.transform.parent = transform.parent;
			}
		}
	}
	
	public void OnTriggerEnter(Collider other) {
		// Entries are ignored whenever LevelGame.IsAeroBomb() returns true.
		if (LevelGame.IsAeroBomb()) return;
		switch(type) {
		case ZONE_TYPE.DEFAULT: return;
		case ZONE_TYPE.RED : activatedCount.redActivatedCount++; break;
		case ZONE_TYPE.GREEN : activatedCount.greenActivatedCount++; break;
		case ZONE_TYPE.GOLD : activatedCount.goldActivatedCount++; break;
		}
		
		if (fx) {
			fx.enabled = true;
			CameraClass.Shake();
			if (sound) sound.gameObject.active = true;
		}
		if (animObject && animObject.anim) {
			animObject.anim.Play();
			if (animObject.fx) {
				animObject.fx.enabled = true;
				CameraClass.Shake();
			}
		}
		if (type == ZONE_TYPE.RED) {
			Debug.Log("fail!!!!!!");
			_level.EndLevel(true);
			CameraClass.SetTarget(other.transform);
			if (other.renderer) other.renderer.material.color = Color.red;
			else other.transform.parent.renderer.material.color = Color.red;
			SetZoneObjectsRedColor();
		}
		else if (fx) {
			foreach(GameObject go in objectsToDestroy) Destroy(go);
			Destroy (gameObject);
		}
		else _fadeOutTime = 1f;

		// Once cleared to DEFAULT, the zone ignores later entries, and the loop below cannot call
		// back into it.
		type = ZONE_TYPE.DEFAULT;
		if (animObject) {
			// Every other live zone sharing this animObject fires with the same collider, so
			// linked zones trigger together.
			ZoneClass[] _zones = GameObject.FindObjectsOfType(typeof(ZoneClass)) as ZoneClass[];
			for(int i=0; i<_zones.Length; i++)
				if (_zones[i].animObject == animObject && _zones[i].type != ZONE_TYPE.DEFAULT) {
					_zones[i].OnTriggerEnter(other);
				}
		}
	} 
	
	private void SetZoneObjectsRedColor() {
		foreach(GameObject go in objectsToDestroy) {
			Material[] _mtrl = go.renderer.materials;
			foreach(Material m in _mtrl) m.color = Color.red; 
			go.renderer.materials = _mtrl;
		}
	}

	static public AcivatedStruct GetActivatedCount() {
		return activatedCount;
	}
	
	public void Update () {
		if (_fadeOutTime > 0) {
			_fadeOutTime -= Time.deltaTime;
			// While fading, the alpha equals the time left: with 0.4 s remaining, the objects are
			// at 0.4 and the circle at 0.2.
			if (_fadeOutTime <= 0) {
				foreach(GameObject go in objectsToDestroy) Destroy(go);
				Destroy (gameObject);
			} else {
				foreach(GameObject go in objectsToDestroy) { 
					Material[] _mtrl = go.renderer.materials;
					foreach(Material m in _mtrl) {
						// The shader is swapped to a transparent one so the alpha takes effect.
						m.shader = Shader.Find("Transparent/Diffuse");
						Color col = m.color;
						m.color = new Color(col.r, col.g, col.b, _fadeOutTime);
					}
					go.renderer.materials = _mtrl;
				}
				Color circleCol = circleRenderer.material.color;
				circleRenderer.material.color = new Color(circleCol.r, circleCol.g, circleCol.b, 0.5f*_fadeOutTime);
			}
		}
	}
}
