/*
 * Keeps the screen in landscape-left. Awake hides keyboard input, turns off portrait autorotation
 * and sets the field of view, and every fixed step then forces landscape-left again, whatever the
 * device reports.
 */
using UnityEngine;

public class RotateScreen2 : MonoBehaviour {
	
	static public DeviceOrientation oldDeviceOrientation = DeviceOrientation.LandscapeLeft;
	
	public void Awake () {
		iPhoneKeyboard.hideInput = true;
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		float asp = camera.aspect;
		if (asp > 1) asp = 1/asp;
		// asp is the short side over the long side: 480 by 320 gives 0.667, which keeps 60
		// degrees, while 1024 by 768 gives 0.75 and so 72.
		camera.fieldOfView = (asp <= 0.7f) ? 60 : 60+2*6;
		
		if (RotateScreen4.oldDeviceOrientation == DeviceOrientation.LandscapeLeft)
			SetOrientation(RotateScreen4.oldDeviceOrientation);
		else
			SetOrientation(DeviceOrientation.LandscapeLeft);
	}
	
	private void SetOrientation(DeviceOrientation orientation) {
		switch(orientation) {
		
		case DeviceOrientation.LandscapeLeft:
			if (Screen.orientation != ScreenOrientation.LandscapeLeft)
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			oldDeviceOrientation = orientation;
			break;

		// For any other reading, the stored value becomes landscape-left only when the screen had
		// to be turned back.
		default:
			if (Screen.orientation != ScreenOrientation.LandscapeLeft) {
				oldDeviceOrientation = DeviceOrientation.LandscapeLeft;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			break;
		}
		
	}
	
	public void FixedUpdate () {
		SetOrientation(Input.deviceOrientation);
	}
}
