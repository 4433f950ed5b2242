using UnityEngine;

/// <summary>
/// The in-game interface, drawn by the camera it sits on. When the screen turns, the tutorial's
/// hints are set up again for the new orientation.
/// </summary>
public class GameMenu : Base3dMenu {
	
	[System.NonSerializedAttribute]
	private static GameMenu _this;
	private bool _isHorisontal;
	
	public virtual void Awake () {
		_this = this;
		_isHorisontal = RotateScreen4.isHorisontal;
	}
	
	public virtual void Update () {
		if (_isHorisontal == RotateScreen4.isHorisontal) return;
		_isHorisontal = RotateScreen4.isHorisontal;
		Tutorial.SetOrientation(_isHorisontal);
	}
	
	public virtual void OnDestroy () {
		if (_this == this)
			_this = null;
	}
	
	public static Camera GetCamera () {
		return _this.camera;
	}
	
	public static bool IsPause () {
		return Time.timeScale == 0;
	}
}
