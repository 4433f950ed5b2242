/*
 * Shows Loading followed by dots, starting over every five seconds from enable: none during the
 * first second, then one more each second up to four.
 */
using UnityEngine;

public class loadText : MonoBehaviour {

	private float _t;

	public void OnEnable () {
		_t = Time.fixedTime;
	}

	public void Update () {
		string _s = "Loading ";
		float _n = (Time.fixedTime - _t) % 5 - 1;
		for (int i = 0; i < _n; i++) _s += ".";
		guiText.text = _s;
	}

}
