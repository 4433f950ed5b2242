/*
 * Picks English or Russian text by the system language; every other language gets English.
 */
using UnityEngine;

public class Localization {
	
	public static bool IsRussian () {
		return Application.systemLanguage == SystemLanguage.Russian;
	}
	
	public static void SetTextMesh (TextMesh mesh, string english, string russian) {
		mesh.text = IsRussian() ? russian : english;
	}
}
