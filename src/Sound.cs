/*
 * Plays one-shot sound effects. Each static helper picks a clip from arrays on the prefab held by
 * the SoundMusic object, clones that prefab at a position and plays the clip. The clone destroys
 * itself once the clip's length has passed. While sound is switched off, nothing is created and
 * null is returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sound : MonoBehaviour {

	static	private Sound soundPrefab;

	public AudioClip[] explosionClip;
	public AudioClip[] setBombClip;
	public AudioClip[] menuClip;
	public AudioClip[] noiseClip;

	/// <summary>
	/// The prefab is cached after the first lookup, so a SoundMusic object must exist when the
	/// first effect is requested.
	/// </summary>
	static private Sound GetSoundPrefab() {
		if (!soundPrefab)
			soundPrefab = (GameObject.FindObjectOfType(typeof(SoundMusic)) as SoundMusic).soundPrefab;
		return soundPrefab;
	}
	
	static private Sound Create (Vector3 position, AudioClip clip) {
		if (!SoundMusic.IsOnSound()) return null;
		Sound _s = Instantiate(GetSoundPrefab()) as Sound;
		_s.transform.position = position;
		_s.audio.clip = clip;
		_s.audio.Play();
		return _s;
	}
	
	public	static Sound Explode (Vector3 position, BOMB_TYPE bombType) {
		AudioClip _clip;
		if (bombType == BOMB_TYPE.VACUUM) _clip = GetSoundPrefab().explosionClip[3];
		else _clip = GetSoundPrefab().explosionClip[(int)(Random.value*3)%3];
		return Create(position, _clip);
	}
	
	static public Sound SetBomb (bool canSet) {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[canSet ? 0 : 1]);
	}
	
	static public Sound SelectBomb () {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[2]);
	}
	
	static public Sound DelayBomb () {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[3]);
	}
	
	static public Sound BombBox (bool open) {
		return Create(Vector3.zero, GetSoundPrefab().menuClip[open ? 0 : 1]);
	}
	
	static public Sound Menu (bool open) {
		return Create(Vector3.zero, GetSoundPrefab().menuClip[open ? 2 : 3]);
	}
	
	static public Sound Noise () {
		// Random.value can be 1, so the index wraps to stay below Length.
		AudioClip[] _clips = GetSoundPrefab().noiseClip;
		return Create(Vector3.zero, _clips[(int)(Random.value*_clips.Length)%_clips.Length]);
	}
	
	public IEnumerator Start () {
		// Create sets the clip right after cloning, before Start runs, so the clip length is known
		// here.
		yield return new WaitForSeconds(audio.clip.length);
		Destroy(gameObject);
	}
}
