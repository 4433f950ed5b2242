using UnityEngine;
using System.Collections;

/// <summary>
/// A tutorial hint cloud. A level's cloud i is listed at place i of allHintClouds and takes its
/// text from the tutorial one frame after it starts, when the tutorial has picked its language; an
/// interface cloud is listed in allInterfaceHintClouds and is set up by the tutorial, at the
/// landscape or portrait position the scene gives it.
/// </summary>
public class HintCloudClass : MonoBehaviour {
	
	static public UnityScript.Lang.Array allHintClouds = new UnityScript.Lang.Array();
	static public UnityScript.Lang.Array allInterfaceHintClouds = new UnityScript.Lang.Array();
	
	public int index;
	public bool isInterface = false;
	public TextMesh text;
	public Vector3 landscapePosition;
	public Vector3 portraitPosition;
	
	public virtual void Awake () {
		if (isInterface) {
			allInterfaceHintClouds.Add(this);
			return;
		}
		while (allHintClouds.length <= index)
			allHintClouds.Add(null);
		allHintClouds[index] = this;
	}
	
	public virtual void OnDestroy () {
		Remove(isInterface ? allInterfaceHintClouds : allHintClouds);
	}
	
	private void Remove (UnityScript.Lang.Array list) {
		for (int i = 0; i < list.length; i++)
			if (list[i] == (object)this) {
				list.RemoveAt(i);
				break;
			}
	}
	
	public virtual IEnumerator Start () {
		if (isInterface) yield break;
		yield return null;
		string hint = Tutorial.GetHintText(LevelGame.GetLevelNumber(), index);
		if (hint != null)
			Setup(hint);
	}
	
	public virtual void Setup (string value) {
		text.text = value;
		if (isInterface)
			transform.position = RotateScreen4.isHorisontal ? landscapePosition : portraitPosition;
	}
	
	/// <summary>
	/// The landscape and portrait positions of interface hint index.
	/// </summary>
	static public Vector3[] GetInterfaceHintPosition (int index) {
		foreach (HintCloudClass hintCloud in allInterfaceHintClouds)
			if (hintCloud.index == index)
				return new Vector3[] {hintCloud.landscapePosition, hintCloud.portraitPosition};
		return new Vector3[] {Vector3.zero, Vector3.zero};
	}
}
