/*
 * Tracks every started triangle body in a static list so their physics can be frozen, unfrozen or
 * checked for rest as a group. Create clones the level's triangle prefab with a given position,
 * rotation and uniform size, and Remove takes the instance out of the list before destroying it.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class TriangleClass : MonoBehaviour {
	
	static public UnityScript.Lang.Array allTriangles = new UnityScript.Lang.Array ();
	
	public void Start () {
		AddTriangle();
	}
	
	/// <summary>
	/// This flag stops the same instance from being added twice.
	/// </summary>
	private bool isAdded = false;
	private void AddTriangle() {
		if (isAdded) return;
		allTriangles.Add (this);
		isAdded = true;
	}
	
	public void Remove() {
		for (int i = 0; i < allTriangles.length; i++)
			if (allTriangles[i] == (object)this) {
				allTriangles.RemoveAt(i);
				break;
			}
		Destroy (gameObject);
	}
	
	static public TriangleClass Create(TriangleParameter @params, Transform parent) {
		LevelGame lg = GameObject.FindObjectOfType(typeof(LevelGame)) as LevelGame;
		TriangleClass t = Instantiate(lg.trianglePrefab) as TriangleClass;
		t.transform.parent = parent;
		t.transform.position = @params.position;
		Vector3 euler = @params.rotation;
		Quaternion rot = t.transform.rotation;
		rot.eulerAngles = euler;
		t.transform.rotation = rot;
		t.transform.localScale = new Vector3(@params.width, @params.width, @params.width);
		// Mass grows with the cube of width at half the density entry: width 2 gives 4 times that
		// entry.
		t.rigidbody.mass = CONST.beamDensity[4] * @params.width * @params.width * @params.width * 0.5f;
		return t;
	}
	
	static private void SetRigidbodyState(Rigidbody rb, bool canUpdate) {
		if (!canUpdate && !rb.isKinematic)
			rb.isKinematic = true;
		// A body made dynamic again is put to sleep so it stays at rest until something touches
		// it.
		if (canUpdate && rb.isKinematic) {
			rb.isKinematic = false;
			rb.Sleep();
		}
	}
	
	static private void SetRigidbodyStateAll(bool value) {
		foreach(TriangleClass tc in allTriangles)
			SetRigidbodyState(tc.rigidbody, value);
	}

	static public void FreezeAll() {
		SetRigidbodyStateAll(false);
	}
	
	static public void UnfreezeAll() {
		SetRigidbodyStateAll(true);
	}

	/// <summary>
	/// An empty list counts as all sleeping.
	/// </summary>
	static public bool IsAllSleeping() {
		foreach(TriangleClass tc in allTriangles) {
			if (!tc.rigidbody.IsSleeping()) return false;
		}
		return true;
	}
	
}
