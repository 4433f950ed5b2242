/*
 * Keeps one music object alive across levels, driving two sources: source 0 plays the current
 * location's music while music is on, and source 1 plays the matching locationWithoutMusic track
 * while sound is on. Both switches live in PlayerPrefs and default to on. Index 0 is the menu, and
 * location n uses index n+1. While sound is on and music off, random noise clips also play.
 */
using UnityEngine;

public class SoundMusic : MonoBehaviour {

	public	Sound soundPrefab;
	public AudioClip[] locationMusic;
	public AudioClip[] locationWithoutMusic;
	public AudioSource[] _audio;
	
	static private SoundMusic	_this;
		
	public	bool	checkForInstance = true;
	static private int 		_currentMusic;
	static private string		_keyMusic = "am_d3d_music";
	static private string		_keySound = "am_d3d_sound";
	static public 	bool		IsOnMusic () { return (PlayerPrefs.GetInt(_keyMusic, 1) != 0);	}
	static public 	bool		IsOnSound () { return (PlayerPrefs.GetInt(_keySound, 1) != 0);	}
	
	static public void ToggleMusic() {
		bool _sw = !IsOnMusic();
		PlayerPrefs.SetInt(_keyMusic, _sw ? 1 : 0);
		SetMusic(_sw);
	}
	
	static public void ToggleSound() {
		bool _sw = !IsOnSound();
		PlayerPrefs.SetInt(_keySound, _sw ? 1 : 0);
		SetSound(_sw);
		// Turning sound off also destroys every effect that is still playing.
		if (!_sw) foreach(Sound s in GameObject.FindObjectsOfType(typeof(Sound)) as Sound[]) Destroy(s.gameObject);
	}
	
	public void Awake () {
		// The first instance to wake becomes the shared one, and later copies destroy themselves
		// unless checkForInstance is false.
		if (!_this) _this = this;
		else {
			if (checkForInstance) {
				Destroy(gameObject); 
				return;
			}
		}
		DontDestroyOnLoad(gameObject);
	}
	
	public void Start () {
		SetMusic(IsOnMusic());
	}
	
	static private void SetMusic (bool isON) {
		_this.UpdateClip();
	}
	
	static private void SetSound (bool isON) {
		_this.UpdateClip();
	}
	
	static public void PlayMenuMusic() {
		if (!_this || _currentMusic == 0) return;
		_currentMusic = 0;
		_this.UpdateClip();
	}
	
	private void UpdateClip() {
		// A switched-off setting gives a null clip, which stops the source, while an unchanged
		// clip keeps playing from its current position.
		AudioClip _c = IsOnMusic() ? locationMusic[_currentMusic] : null;
		if (_c) {
			if (_c != _audio[0].clip) _audio[0].clip = _c;
			if (!_audio[0].isPlaying) _audio[0].Play();
		}
		else _audio[0].Stop();
		_c = IsOnSound() ? locationWithoutMusic[_currentMusic] : null;
		if (_c) {
			if (_c != _audio[1].clip) _audio[1].clip = _c;
			if (!_audio[1].isPlaying) _audio[1].Play();
		}
		else _audio[1].Stop();
	}
	
	static public void PlayLocationMusic(int location) {
		// The shift reserves index 0 for the menu track, so location 2 uses index 3.
		++location;
		if (!_this || _currentMusic == location) return;
		_currentMusic = location;
		_this.UpdateClip();
	}
	
	private float 		_time;
	public void OnApplicationPause (bool pause) {
		// Only the music position is saved; on resume each source restarts only if its setting
		// is on.
		if (!IsOnMusic() && !IsOnSound()) return;
		// Only the music position is kept, because source 1 restarts from its own state on resume.
		if (pause) { _time = _audio[0].time; _audio[0].Stop(); }
		else { if (IsOnMusic()) { _audio[0].Play(); _audio[0].time = _time; } if (IsOnSound()) _audio[1].Play(); }
	}
	
	/// <summary>
	/// Only the first timer is used, and the first noise comes 2 seconds into the sound-on,
	/// music-off state.
	/// </summary>
	private float[]		_t = new float[2] {2,0};
	public void Update () {
		if (!IsOnSound() || IsOnMusic()) return;
		for(int i=0; i<1; i++) {
			_t[i] -= Time.deltaTime;
			if (_t[i] < 0) {
				Sound.Noise();
				// Each following noise is spaced 5 to 15 seconds after the previous one.
				_t[i] = Random.value*10+5;
			}
		}
	}
}
