/*
 * Draws a 16-pixel marker at each active touch, flipping Y because touch positions count upward
 * from the bottom.
 */
using UnityEngine;

public class TestTouches : MonoBehaviour {
	
	public Texture touchTexture;
	
	public void OnGUI () {
		int count = Input.touchCount;
		for (int i = 0; i < count; i++) {
			Touch tch = Input.GetTouch(i);
			Vector2 xy = tch.position;
			GUI.DrawTexture(new Rect(xy.x - 7, Screen.height - (xy.y+8), 16, 16), touchTexture);
		}
	}

}
