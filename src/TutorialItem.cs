/*
 * Plain serializable record of one tutorial step: the caption, text and video strings from the
 * constructor, plus camera and bomb permission flags that all start false and are set by the
 * caller.
 */
using UnityEngine;

[System.Serializable]
public class TutorialItem {
	public TutorialItem (string caption, string text, string video){
		this.caption = caption;
		this.text = text;
		this.video = video;
	}
	
	public string caption;	
	public string text;
	public string video;
	
	
	public bool canRotateCameraHorizontal = false;
	public bool canRotateCameraVertical = false;
	public bool canZoomCamera = false;
	
	public bool canSelectBeam = false;
	public bool canSetBomb = false;
	public bool canRemoveBomb = false;
	public bool canSetBombOrder = false;
}
