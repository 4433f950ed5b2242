/*
 * Position, rotation and width for creating a triangle; width is 1 unless set.
 */
using UnityEngine;

[System.Serializable]
public class TriangleParameter {
	public Vector3 position;
	public Vector3 rotation;
	public float width = 1;
}
