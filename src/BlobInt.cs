/*
 * Integer variant of Blob: slots start as "0", and a merge keeps the larger of the two parsed
 * numbers as a string.
 */
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class BlobInt : Blob {
	
	public BlobInt(string key, int length):base(key, length){}
	
	public override void Reset(){
		values = new string[length];
		for (int i=0; i<values.Length; i++) 
			values[i] = "0";
	}
	
	public override string SelectMax(string value1, string value2){
		// An empty incoming value keeps the current one; otherwise "3" against a stored "5" gives
		// "5", and "7" gives "7".
		if (value1.Length>0)
			return Mathf.Max(UnityBuiltins.parseInt(value2), UnityBuiltins.parseInt(value1)).ToString();
		else
			return value2;
	}	
}
