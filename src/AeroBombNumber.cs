/*
 * Shows a count, by default the aerobomb count from PlayerProgressDemolition, by pointing the
 * mesh's UVs at one of ten texture rectangles, using the value as the index.
 */
using UnityEngine;

public class AeroBombNumber : MonoBehaviour {

	[System.NonSerializedAttribute]
	private static Rect[] _rects = new Rect[] {new Rect(  0,     0, 0.2421875f, 0.3515625f),
									new Rect(0.2421875f,     0, 0.2421875f, 0.3515625f),
									new Rect(0.484375f,     0, 0.2421875f, 0.3515625f),
									new Rect(0.7265625f,     0, 0.2421875f, 0.3515625f),
									new Rect(  0, 0.3515625f, 0.2421875f, 0.3515625f),
									new Rect(0.2421875f, 0.3515625f, 0.2421875f, 0.3515625f),
									new Rect(0.484375f, 0.3515625f, 0.2421875f, 0.3515625f),
									new Rect(0.7265625f, 0.3515625f, 0.2421875f, 0.3515625f),
									new Rect(  0, 0.703125f, 0.3515625f,  0.2421875f),
									new Rect(0.3515625f, 0.703125f, 0.3515625f,  0.2421875f)};

	public virtual void Start () {
		SetNumber();
	}

	public virtual void SetNumber () {
		SetNumber(PlayerProgressDemolition.GetAerobombCount());
	}

	/// <summary>
	/// The value must lie from 0 to 9, since it indexes the ten-entry table; any other value
	/// throws.
	/// </summary>
	public virtual void SetNumber (int value) {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Rect rect = _rects[value];
		Vector2[] uv = mesh.uv;
		if(value < 8){
			uv[0] = new Vector2(rect.xMin, rect.yMin);
			uv[2] = new Vector2(rect.xMin, rect.yMax);
			uv[3] = new Vector2(rect.xMax, rect.yMax);
			uv[1] = new Vector2(rect.xMax, rect.yMin);
		} else {
			uv[1] = new Vector2(rect.xMin, rect.yMin);
			uv[0] = new Vector2(rect.xMin, rect.yMax);
			uv[2] = new Vector2(rect.xMax, rect.yMax);
			uv[3] = new Vector2(rect.xMax, rect.yMin);
		}

		mesh.uv = uv;
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
