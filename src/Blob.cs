/*
 * Keeps a fixed number of string values under one key and mirrors each slot to PlayerPrefs under
 * its own key: the player prefix, "bl_", the key, "_" and a three-digit index, so slot 7 ends in
 * "_007". Every incoming value, from SetValue or from storage, passes through SelectMax with the
 * current value, which subclasses override to merge the two; the base version keeps the incoming
 * one. A second key family starting with "OF_", without the player prefix, is used to copy the
 * values out and merge them back in.
 */
using System;
using UnityEngine;


[System.Serializable]
public class Blob {
	[System.NonSerialized]
	static public string BLOB_PREFIX = "bl_";
	
	protected string key;
	protected int length;
	protected string[] values;
	
	public Blob(){
		this.key = string.Empty;
		this.length = 0;
		
		Boo.Lang.Builtins.print(ToString());
	}
	
	public Blob(string key, int length){
		this.key = key;
		this.length = length;
		
		Reset();
	}
	
	public virtual string GetKey(){
		return this.key;
	}
	
	private string GetKey(int index){
		return PlayerProgress.GetKeyPefix()+BLOB_PREFIX+key+"_"+index.ToString("000");
	}

	protected virtual string GetForOFKey(int index){
		return "OF_"+BLOB_PREFIX+key+"_"+index.ToString("000");
	}
	
	public virtual string[] GetForOFPlayerPrefs(){
		string[] result = new string[length];
		
		// The result size comes from length, but keys are filled only for slots that exist in
		// values.
		for (int i=0; i<values.Length; i++) 
			result[i] = GetForOFKey(i);
		
		return result;
	}

	public virtual void Reset(){
		values = new string[length];
		for (int i=0; i<values.Length; i++) 
			values[i] = string.Empty;
	}
	
	// Чтение из PlayerPrefs
	public virtual void Load(){
		for (int i=0; i<values.Length; i++) 
			values[i] = SelectMax(PlayerPrefs.GetString(GetKey(i), values[i]), values[i]);
		
		Save();
	}
	
	// Запись в  PlayerPrefs
	public virtual void Save(){
		for (int i=0; i<values.Length; i++) 
			Save(i);
	}
	
	// Запись в  PlayerPrefs
	public virtual void Save(int id){
		PlayerPrefs.SetString(GetKey(id), values[id]);
	}

	// Запись в  PlayerPrefs для Open Feint
	public virtual void SaveForOF(){
		for (int i=0; i<values.Length; i++) 
			PlayerPrefs.SetString(GetForOFKey(i), values[i]);
	}
	
	// Чтение из PlayerPrefs
	public virtual void LoadFromOF(){
		for (int i=0; i<values.Length; i++) 
			values[i] = SelectMax(PlayerPrefs.GetString(GetForOFKey(i), values[i]), values[i]);
		
		Save();
	}
	
	public virtual string SelectMax(string value1, string value2){
		return value1;
	}
	
	// ТО Строка
	public override string ToString (){
		string result = string.Empty;
		result += "Blob(";
		result += "key = \"" + key;
		result += "\", values = [";
		for (int i=0; i<length; i++) {
			if (i>0)
				result += ", ";
			result += values[i];
		}
		result += "])";
		
		return result;
	}
	
	// Установка значения
	public virtual void SetValue(int id, string value) {
		// Merges rather than overwrites, so with BlobInt a smaller number never replaces a larger
		// one; only this slot is written back.
		values[id] = SelectMax(value, values[id]);
		
		Save(id);
	}	
	
	public virtual string GetValue(int id){
		return values[id];
	}
}
