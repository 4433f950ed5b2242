using UnityEngine;

/// <summary>
/// A beam along its local y axis, as long as its box collider; a bomb's position is a local y on it.
/// Beams list themselves in allBeams at Start, and keep their place there.
/// </summary>
[System.Serializable]
public class BeamClass : MonoBehaviour
{
	public static UnityScript.Lang.Array allBeams = new UnityScript.Lang.Array();
	public static float BEND_ANGLE = 30;
	public int index = -1;
	public float width = 0.1f;
	public BEAM_TYPE type = BEAM_TYPE.WOOD;
	public BOMB_TYPE bombType = BOMB_TYPE.DEFAULT;
	public float bombPosition;
	public int bombRotation = 1;
	public BombClass bomb;
	private bool _isAdded;
	
	public virtual void Start () {
		Add();
	}
	
	private void Add () {
		if (_isAdded) return;
		index = allBeams.length;
		allBeams.Add(this);
		_isAdded = true;
	}
	
	/// <summary>
	/// Splits the beam at position into two beams, each with the bolt heads on its side; they are
	/// listed in allBeams and returned. This beam leaves play but keeps its place.
	/// </summary>
	public virtual BeamClass[] Cut (float position, bool wake) {
		BoxCollider box = collider as BoxCollider;
		float half = box.size.y * 0.5f;
		position = Mathf.Clamp(position, -half, half);
		BeamClass[] parts = new BeamClass[] {CreatePart(-half, position, "_0"), CreatePart(position, half, "_1")};
		foreach (Transform child in transform) {
			if (child.GetComponent<BombClass>() || child.GetComponent<BombPositionClass>()) continue;
			child.parent = parts[child.localPosition.y < position ? 0 : 1].transform;
		}
		foreach (BeamClass part in parts) {
			part.rigidbody.mass = rigidbody.mass * (part.collider as BoxCollider).size.y / box.size.y;
			if (wake) {
				part.rigidbody.isKinematic = false;
				part.rigidbody.WakeUp();
			}
		}
		gameObject.SetActiveRecursively(false);
		return parts;
	}
	
	private BeamClass CreatePart (float from, float to, string suffix) {
		BeamClass part = Instantiate(this) as BeamClass;
		foreach (Transform child in part.transform)
			Destroy(child.gameObject);
		part.name = name + suffix;
		part.transform.parent = transform.parent;
		part.transform.position = transform.TransformPoint(new Vector3(0, (from + to) * 0.5f, 0));
		BoxCollider box = part.collider as BoxCollider;
		box.size = new Vector3(box.size.x, to - from, box.size.z);
		part.bombType = BOMB_TYPE.DEFAULT;
		part.bomb = null;
		part._isAdded = false;
		part.Add();
		return part;
	}
	
	/// <summary>
	/// Bends the beam at position away from the bomb's side: its two halves turn about that point,
	/// their far ends toward the bomb, and join into one bent beam, which is returned.
	/// </summary>
	public virtual BeamClass Bend (float position, int rotation) {
		Vector3 pivot = transform.TransformPoint(new Vector3(0, position, 0));
		Vector3 up = transform.up;
		Vector3 toBomb = transform.rotation * CONST.bombRotationPosition[rotation];
		Vector3 axis = Vector3.Cross(up, toBomb);
		BeamClass[] parts = Cut(position, true);
		for (int i = 0; i < 2; i++) {
			Quaternion turn = Quaternion.AngleAxis(i == 0 ? -BEND_ANGLE : BEND_ANGLE, axis);
			parts[i].transform.position = pivot + turn * (parts[i].transform.position - pivot);
			parts[i].transform.rotation = turn * parts[i].transform.rotation;
		}
		parts[0].rigidbody.mass += parts[1].rigidbody.mass;
		allBeams.RemoveAt(parts[1].index);
		parts[1].transform.parent = parts[0].transform;
		Destroy(parts[1].rigidbody);
		Destroy(parts[1]);
		return parts[0];
	}
}
