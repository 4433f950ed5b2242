/*
 * On Awake, puts to sleep the rigidbody of this object and of every descendant, walking the
 * hierarchy depth-first.
 */
using UnityEngine;

public class TestPhysics : MonoBehaviour {
	
	private void SleepRecursively (Transform tr) {
		Rigidbody	_rb = tr.rigidbody;
		if (_rb) _rb.Sleep();
		foreach (Transform _t in tr) {
			SleepRecursively(_t);
		}
	}
	
	public void Awake () {
		SleepRecursively(transform);
	}
}
