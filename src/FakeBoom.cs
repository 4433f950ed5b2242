/*
 * Once canBoom is set, the next Update clears it, plays the animation, starts the emitter and
 * destroys toDestroy.
 */
using UnityEngine;

public class FakeBoom : MonoBehaviour {

	public bool canBoom = false;

	public ParticleEmitter fx;
	public GameObject[] toDestroy;
	public void Update () {
		if (canBoom) {
			canBoom = false;
			animation.Play();
			fx.enabled = true;
			foreach(GameObject go in toDestroy) Destroy(go);
		}
	}
}
