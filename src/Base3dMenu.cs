/*
 * Helpers for touch-driven 3D menus. IsClick reports the first touch that began this frame.
 * ClickButton is a coroutine that plays a button's press and release animations and then clears
 * _waiting. The static helpers play clips, cross-fade them and set layers down a hierarchy.
 */
using UnityEngine;
using System.Collections;

public class Base3dMenu : MonoBehaviour {

	protected bool _waiting = false;
	protected int _layer = 0;
	protected int _fingerID = -1;
	
	protected virtual Vector2 IsClick()
	{
		Vector2 result = Vector2.zero;
		int touchCount = Input.touchCount;
		for(int i = 0; i < touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Began)
			{
				_fingerID = touch.fingerId;
				return touch.position;
			}
		}
		// With no new touch the result is Vector2.zero, so a tap exactly at the screen origin
		// reads as no click.
		return result;
	}
	
	protected virtual IEnumerator ClickButton(GameObject btn)
	{
		yield return new WaitForSeconds(0.1f);
		// Speed scales with the collider width: a width of 5 gives 1, so the click plays at 0.7.
		// The waits use the clip's length, which is not divided by the speed.
		var animScale = btn.GetComponent<BoxCollider>().size.x / 5;
		Animation anim = btn.GetComponent<Animation>();
		var length = PlayAnim(anim, "button_click", animScale*0.7f);
		yield return new WaitForSeconds(length*0.3f);
		length = PlayAnim(anim, "button_release", animScale);
		yield return new WaitForSeconds(length);
		yield return null;
		_waiting = false;
	}

	public static float PlayAnim(Animation anim, string name, float speed)
	{
		var length = anim[name].length;
		anim[name].speed = speed;
		if(speed < 0)
			anim[name].time = length;
		anim.Play(name);
		return length;
	}

	protected static float CrossFadeAnim(Animation anim, string name, float speed)
	{
		return CrossFadeAnim(anim, name, speed, -1);
	}

	protected static float CrossFadeAnim(Animation anim, string name, float speed, float fadeLength)
	{
		var length = anim[name].length;
		anim[name].speed = speed;
		if(speed < 0)
			anim[name].time = length;
		
		// A negative fade means 10% of the clip, for example 0.2 seconds for a 2-second clip.
		if(fadeLength < 0)
			fadeLength = length*0.1f;
		anim.CrossFade(name, fadeLength);
		return length;
	}

	protected static void SetLayerRecursively(GameObject gameObject, int layer)
	{
		if(!gameObject)
			return;
		gameObject.layer = layer;
		foreach (Transform child in gameObject.transform)
		    SetLayerRecursively(child.gameObject, layer);
	}
}
