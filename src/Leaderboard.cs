/*
 * Holds one leaderboard's name, remote ID, best score and a submitted flag. Score and flag are
 * persisted as PlayerPrefs ints under keys built from the player prefix, "lb_" and the ID, with
 * "_p" and "_s" suffixes.
 */
using UnityEngine;

// Таблица лидеров 
[System.Serializable]
public class Leaderboard {
	
	[System.NonSerialized]
	static public string LEADERBOARD_PREFIX = "lb_";
		
	public string name; // Название Лидерборда
	public long ofID; 
	
	public long score; // Текущий рекорд
	
	public bool isSubmit;
	
	public Leaderboard(string name, long ofID){
		this.name = name;
		this.ofID = ofID;
		
		Reset();
	}
	
	private string GetKey(){
		return PlayerProgress.GetKeyPefix()+LEADERBOARD_PREFIX+ofID;
	}
	
	// Обнуление
	public virtual void Reset(){
		// A reset board counts as submitted, so only a new high score marks it pending.
		score = 0;
		isSubmit = true;
	}

	// Чтение из PlayerPrefs
	public virtual void Load(){
		// Unlike Achievement, a missing key falls back to the current in-memory value. The long
		// score is cast to int, both here and in Save.
		score = PlayerPrefs.GetInt(GetKey()+"_p", (int)score);
		
		isSubmit = (PlayerPrefs.GetInt(GetKey()+"_s", (isSubmit)?(1):(0))!=0);
	}
	
	// Запись в  PlayerPrefs
	public virtual void Save(){
		PlayerPrefs.SetInt(GetKey()+"_p", (int)score);
		
		PlayerPrefs.SetInt(GetKey()+"_s", (isSubmit)?(1):(0));
	}
	
	// ТО Строка
	public override string ToString (){
		string result = string.Empty;
		result += "Leaderboard(";
		result += "name = \"" + name;
		result += "\", ofID = " + ofID;
		result += ", score = " + score;
		result += ", isSubmit = " + isSubmit;
		result += ")";
		
		return result;
	}
}
