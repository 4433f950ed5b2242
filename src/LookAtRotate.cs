/*
 * Places this object at the bottom face of the parent's box collider, sized from the box's
 * horizontal diagonal, and spins it about local Y.
 */
using UnityEngine;

public class LookAtRotate : MonoBehaviour {
	
	public void Start () {
		Vector3 size = (transform.parent.collider as BoxCollider).size;
		float bottomY = -0.5f*size.y;
		transform.localPosition = new Vector3(transform.localPosition.x, bottomY, transform.localPosition.z);
		// With y zeroed, the magnitude is the X-Z diagonal: a 3 by 4 footprint gives scale 5 times
		// 0.3, so 1.5.
		size.y = 0;
		transform.localScale = Vector3.one*size.magnitude*0.3f;
	}
	
	public void LateUpdate () {
		if (Camera.main) {
			// The angle runs backwards through 360 degrees every 10 seconds: at 2.5 s,
			// Repeat(-0.25, 1) is 0.75, giving 270.
			float	_t = Mathf.Repeat(- Time.fixedTime * 0.1f, 1) * 360.0f;
			Quaternion	_q = transform.localRotation;
			Vector3	_v = _q.eulerAngles;
			_v.y = _t;
			_q.eulerAngles = _v;
			transform.localRotation = _q;
		}
	}

}
