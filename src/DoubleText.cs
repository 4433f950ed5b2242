/*
 * Fades a localized red double-tap prompt in and out, with alpha equal to |cos t| repeating every
 * π seconds; OnActive restarts it fully opaque.
 */
using UnityEngine;

public class DoubleText : MonoBehaviour {

	float _time;

	public virtual void Awake () {
		Localization.SetTextMesh(GetComponent<TextMesh>(), "Double tap\nto continue...", "Нажмите_дважды\nдля_продолжения...");
		renderer.material.color = Color.red;
	}

	public virtual void OnActive () {
		_time = 0;
	}

	public virtual void Update () {
		_time += Time.deltaTime;
		var a = Mathf.Abs(Mathf.Cos(_time));
		var c = renderer.material.color;
		c.a = a;
		renderer.material.color = c;
	}
}
