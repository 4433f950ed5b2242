/*
 * On Start, moves this object to height 0.01 and keeps X and Z.
 */
using UnityEngine;

public class ToZero : MonoBehaviour {

	public void Start () {
		transform.position = new Vector3(transform.position.x, 0.01f, transform.position.z);
	}
}
