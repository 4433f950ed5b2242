/*
 * Follows the device between landscape-left and portrait, but when CONST.DISABLE_VERTICAL is set,
 * portrait keeps the screen landscape. It starts from the orientation RotateScreen2 last stored
 * and keeps the chosen one in its own static field, while isHorisontal lets other code ask whether
 * the layout is landscape.
 */
using UnityEngine;

public class RotateScreen4 : MonoBehaviour {
	
	static public DeviceOrientation oldDeviceOrientation = DeviceOrientation.LandscapeLeft;
	static public bool isHorisontal = true;

	public void Awake () {
		if (!CONST.DISABLE_VERTICAL) {
			iPhoneKeyboard.autorotateToPortrait = true;
			iPhoneKeyboard.autorotateToPortraitUpsideDown = true;
		}
		SetOrientation(RotateScreen2.oldDeviceOrientation);
	}

	private void SetOrientation(DeviceOrientation orientation) {
		switch(orientation) {
			
		case DeviceOrientation.LandscapeLeft:
			isHorisontal = true;
			if (Screen.orientation != ScreenOrientation.LandscapeLeft)
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			oldDeviceOrientation = orientation;
			break;

		case DeviceOrientation.Portrait:
			if (!CONST.DISABLE_VERTICAL) {
				isHorisontal = false;
				if (Screen.orientation != ScreenOrientation.Portrait)
					Screen.orientation = ScreenOrientation.Portrait;
				oldDeviceOrientation = orientation;
			}
			else {
				isHorisontal = true;
				if (Screen.orientation != ScreenOrientation.LandscapeLeft &&
					Screen.orientation != ScreenOrientation.LandscapeRight) {
					Screen.orientation = ScreenOrientation.LandscapeLeft;
					oldDeviceOrientation = DeviceOrientation.LandscapeLeft;
				}
			}
			break;
			
		// Other readings, such as face up or landscape-right, leave the screen and the stored
		// state unchanged.
		default:
			break;
		}
		
	}
	
	public void FixedUpdate () {
		SetOrientation(Input.deviceOrientation);
	}
}
