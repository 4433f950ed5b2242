using UnityEngine;

/// <summary>
/// The in-game interface, drawn by the camera it sits on.
/// </summary>
public class GameMenu : Base3dMenu {
	
	[System.NonSerializedAttribute]
	private static GameMenu _this;
	
	public virtual void Awake () {
		_this = this;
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
