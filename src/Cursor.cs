/*
 * Swaps a GUITexture between two textures when the left mouse button state changes, and each frame
 * places its pixel inset 7 pixels left of and 60 below the pointer.
 */
using UnityEngine;

public class Cursor : MonoBehaviour {

	public Texture[] textures;
	private GUITexture _gui;
	private bool _state = false;
	
	public void Awake () {
		Destroy(gameObject);
	}
	
	public void Update () {
		bool	_sw = Input.GetMouseButton(0);
		if (_sw != _state) {
			_state = _sw;
			// Texture 1 is shown while the button is held and texture 0 otherwise.
			_gui.texture = textures[_state ? 1 : 0];
		}
		float	_x = Input.mousePosition.x - 7f;
		Rect	_r = _gui.pixelInset;
		_r.x = _x;
		_gui.pixelInset = _r;
		
		float	_y = Input.mousePosition.y - 60f;
		_r = _gui.pixelInset;
		_r.y = _y;
		_gui.pixelInset = _r;
	}

	public void OnLevelWasLoaded (int level) {
		Screen.showCursor = false;
	}
}
