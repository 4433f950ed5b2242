/*
 * Holds one achievement's display text, remote ID and two flags, and persists the flags to
 * PlayerPrefs as 0/1 ints. The keys are built from the shared player prefix, "a_" and the ID, with
 * "_u" for unlocked and "_s" for submitted.
 */
using UnityEngine;

[System.Serializable]
public class Achievement {
	
	[System.NonSerialized]
	static public string ACHIEVEMENT_PREFIX = "a_";
	
	public string title;
	public string description;
	public long ofID;
	
	public bool isUnlock;
	public bool isSubmit;
	
	public Achievement(string title, string description, long ofID){
		this.title = title;
		this.description = description;
		this.ofID = ofID;
		
		Reset();
	}
	
	private string GetKey(){
		return PlayerProgress.GetKeyPefix()+ACHIEVEMENT_PREFIX+ofID;
	}
		
	/// <summary>
	/// A fresh achievement is locked and counts as submitted, so nothing is pending until
	/// UnlockAchievement clears isSubmit.
	/// </summary>
	public virtual void Reset(){
		isUnlock = false;
		isSubmit = true;
	}
	
	public virtual void Load(){
		// A missing key reads as 0, so after Load an achievement with nothing stored has isSubmit
		// false, even though Reset in the constructor set it to true.
		isUnlock = (PlayerPrefs.GetInt(GetKey()+"_u", 0)!=0);
		
		isSubmit = (PlayerPrefs.GetInt(GetKey()+"_s", 0)!=0);
	}
	
	public virtual void Save(){
		PlayerPrefs.SetInt(GetKey()+"_u", (isUnlock)?(1):(0));
		
		PlayerPrefs.SetInt(GetKey()+"_s", (isSubmit)?(1):(0));
	}
	
	public override string ToString (){
		string result = string.Empty;
		result += "Achievement(";
		result += "title = \"" + title;
		result += "\", description = \"" + description;
		result += "\", ofID = " + ofID;
		result += ", isUnlock = " + isUnlock;
		result += ", isSubmit = " + isSubmit;
		result += ")";
		
		return result;
	}
}
