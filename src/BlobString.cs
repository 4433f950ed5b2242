/*
 * String variant of Blob whose merge keeps, at each position, the higher of the two characters.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BlobString : Blob {
	public BlobString(string key, int length):base(key, length){}
	
	public override string SelectMax(string value1, string value2){
		// The shorter string is padded with spaces, so "2 " merged with " 3" gives "23".
		int l = Mathf.Max(value1.Length, value2.Length);
		string result = string.Empty;
		for (int i=0; i<l; i++) {
			char c1 = (i<value1.Length)?(value1[i]):(' ');
			char c2 = (i<value2.Length)?(value2[i]):(' ');
			
			result +=(c1>c2)?(c1):(c2);
		}
		
		return result;
	}
}
