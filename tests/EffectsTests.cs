using System.Globalization;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	/// <summary>
	/// Gives the clip's name only while the source plays and an empty string otherwise, so a
	/// stopped source and a different clip both fail an Equal on a name.
	/// </summary>
	static string Playing (AudioSource source)
	{
		return source.isPlaying ? source.clip.name : "";
	}

	[Fact]
	public void J12_MusicFollowsTheSettingsAndSoundsRemoveThemselves ()
	{
		SoundMusic music = Music();
		// One frame runs Start on every behaviour made so far, before any Update, so the music
		// object is set up before the static calls below use it.
		Engine.Frame();
		SoundMusic.PlayMenuMusic();
		Assert.Equal("music0", Playing(music._audio[0]));
		Assert.Equal("ambient0", Playing(music._audio[1]));
		SoundMusic.PlayLocationMusic(2);
		Assert.Equal("music3", Playing(music._audio[0]));

		Sound explosion = Sound.Explode(Vector3.one, BOMB_TYPE.VACUUM);
		Assert.Equal("explosion3", Playing(explosion.audio));
		Assert.Equal(Vector3.one, explosion.transform.position);
		Assert.Equal("setBomb1", Playing(Sound.SetBomb(false).audio));
		Assert.Equal("menu2", Playing(Sound.Menu(true).audio));
		// At 0.02 s per frame this is 45 frames. The explosion sound is still alive here and gone
		// after 0.2 s more, so it removes itself between 0.9 and 1.1 seconds.
		Engine.RunFor(0.9f);
		Assert.True(explosion);
		Engine.RunFor(0.2f);
		Assert.False(explosion);

		Sound select = Sound.SelectBomb();
		SoundMusic.ToggleSound();
		// Turning sound off destroys the sound that was playing, makes later sound calls return
		// null, stops the ambient track and stores 0 in the prefs.
		Assert.False(select);
		Assert.Null(Sound.DelayBomb());
		Assert.Equal("", Playing(music._audio[1]));
		Assert.Equal(0, PlayerPrefs.GetInt("am_d3d_sound"));
	}

	[Fact]
	public void EachSettingPicksItsSourcesClipsAndNoises ()
	{
		SoundMusic music = Music();
		Engine.Frame();
		SoundMusic.PlayMenuMusic();
		SoundMusic.ToggleMusic();
		Assert.Equal("", Playing(music._audio[0]));
		Assert.Equal("ambient0", Playing(music._audio[1]));
		Assert.Equal("menu1", Playing(Sound.BombBox(false).audio));
		music.OnApplicationPause(true);
		// A pause and resume while music is off must not start the music again.
		music.OnApplicationPause(false);
		Assert.Equal("", Playing(music._audio[0]));
		Engine.RunFor(2.1f);
		Assert.StartsWith("noise", Playing(((Sound)Object.FindObjectOfType(typeof(Sound))).audio));

		SoundMusic.ToggleMusic();
		SoundMusic.ToggleSound();
		SoundMusic.PlayLocationMusic(0);
		Assert.Equal("music1", Playing(music._audio[0]));
		Assert.Equal("", Playing(music._audio[1]));
		// Moving the clip to 12 s before the pause shows that resuming keeps the playback position
		// instead of restarting the track.
		music._audio[0].time = 12;
		music.OnApplicationPause(true);
		Assert.Equal("", Playing(music._audio[0]));
		music.OnApplicationPause(false);
		Assert.Equal(12, music._audio[0].time);
		Assert.Equal("music1", Playing(music._audio[0]));
		Assert.Equal("", Playing(music._audio[1]));
		// Twenty seconds is long enough for every Sound object, noises included, to destroy
		// itself.
		Engine.RunFor(20);
		Assert.Null(Object.FindObjectOfType(typeof(Sound)));
	}
}

public class ScreenTests : GameTest
{
	[Fact]
	public void J13_TheScreenFollowsTheDeviceUnlessVerticalIsOff ()
	{
		var camera = Make<Camera>("camera");
		camera.gameObject.AddComponent<RotateScreen2>();
		// The assert can follow AddComponent at once because the stub runs Awake as soon as a
		// behaviour is added to an active scene object. Adding a second RotateScreen2 after the
		// aspect changes to 0.75 gives 72 instead of 60.
		Assert.Equal(60, camera.fieldOfView);
		camera.aspect = 0.75f;
		camera.gameObject.AddComponent<RotateScreen2>();
		Assert.Equal(72, camera.fieldOfView);
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Engine.Frame();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

		Object.Destroy(camera.gameObject);
		Make<RotateScreen4>("rotate");
		Assert.True(iPhoneKeyboard.autorotateToPortrait);
		Engine.Frame();
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.False(RotateScreen4.isHorisontal);
		Input.deviceOrientation = DeviceOrientation.FaceUp;
		Engine.Frame();
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Engine.Frame();
		Assert.True(RotateScreen4.isHorisontal);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}

	[Fact]
	public void WithoutVerticalPortraitKeepsLandscape ()
	{
		CONST.DISABLE_VERTICAL = true;
		iPhoneKeyboard.autorotateToPortrait = false;
		Make<RotateScreen4>("rotate");
		Screen.orientation = ScreenOrientation.LandscapeRight;
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Engine.Frame();
		Assert.False(iPhoneKeyboard.autorotateToPortrait);
		Assert.True(RotateScreen4.isHorisontal);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Screen.orientation = ScreenOrientation.Portrait;
		Engine.Frame();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
	}
}

public class EffectTests : GameTest
{
	[Fact]
	public void J15_EffectsAndHelpersRunThroughTheirFrames ()
	{
		var fake = Make<FakeBoom>("fake boom");
		fake.gameObject.AddComponent<Animation>().clip = "boom";
		fake.fx = fake.gameObject.AddComponent<ParticleEmitter>();
		fake.fx.enabled = false;
		fake.toDestroy = new[] { new GameObject("wall") };
		// Application.systemLanguage reads the current culture, so the prompt made under ru-RU
		// picks its Russian text. The culture is restored right after, and the Russian text still
		// shows after 2.5 s, so the language is read only while the prompt is being made.
		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		var prompt = Make<DoubleText>("prompt", d => { d.gameObject.AddComponent<TextMesh>(); d.gameObject.AddComponent<Renderer>(); });
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Make<FPS>("fps");
		var box = Make<BoxCollider>("box");
		box.size = new Vector3(3, 2, 4);
		var ring = Make<LookAtRotate>("ring", r => r.transform.parent = box.transform);
		Make<Camera>("camera").gameObject.tag = "MainCamera";
		var loading = Make<loadText>("loading", l => l.gameObject.AddComponent<GUIText>());
		var cursor = Make<Cursor>("cursor");
		var still = Make<TestPhysics>("structure", t => Make<Rigidbody>("beam").transform.parent = t.transform);
		var ground = Make<ToZero>("ground");
		ground.transform.position = new Vector3(1, 5, 2);
		fake.canBoom = true;
		Engine.RunFor(2.5f);

		Assert.True(fake.animation.IsPlaying("boom") && fake.fx.enabled && !fake.toDestroy[0]);
		Assert.Equal("Нажмите_дважды\nдля_продолжения...", prompt.GetComponent<TextMesh>().text);
		Assert.Equal(Mathf.Abs(Mathf.Cos(2.5f)), prompt.renderer.material.color.a, 3);
		// With a frame time of 0.02 s, 1 / 0.02 gives the 50.00 the FPS counter shows.
		Assert.Equal("FPS: 50.00", GUI.lastButtonText);
		// The ring's parent box has size (3, 2, 4). A local y of −1 is half the height below the
		// centre, and the x scale 1.5 is half the width.
		Assert.Equal(new Vector3(0, -1, 0), ring.transform.localPosition);
		Assert.Equal(1.5f, ring.transform.localScale.x, 4);
		Assert.Equal(360 - 0.25f * 360, ring.transform.localRotation.eulerAngles.y, 1);
		Assert.Equal("Loading ..", loading.guiText.text);
		Assert.False(cursor);
		Assert.True(still.transform.GetChild(0).rigidbody.IsSleeping());
		Assert.Equal(new Vector3(1, 0.01f, 2), ground.transform.position);

		// Shown again, the loading text starts over.
		loading.gameObject.active = false;
		// Making the object active again calls OnEnable through the stub's wake step.
		loading.gameObject.active = true;
		Engine.Frame();
		Assert.Equal("Loading ", loading.guiText.text);

		Input.touches = new[] { new Touch { position = new Vector2(100, 200) } };
		Make<TestTouches>("touches");
		Engine.Frame();
		Assert.Equal(new Rect(93, 432, 16, 16), GUI.lastTextureRect);
	}

	[Fact]
	public void TheBoomBurnsThenSmokesWhileItsLightRisesAndFalls ()
	{
		var boom = Make<BoomClass>("boom");
		boom.gameObject.AddComponent<AudioSource>();
		boom.gameObject.AddComponent<Light>().enabled = false;
		boom.fire = Make<ParticleEmitter>("fire").gameObject;
		boom.smoke = Make<ParticleEmitter>("smoke").gameObject;
		boom.smoke.particleEmitter.emit = false;
		// The frame runs Start before DO is called.
		Engine.Frame();
		boom.DO();
		Assert.True(boom.audio.isPlaying && boom.light.enabled);
		Engine.RunFor(0.06f);
		Assert.True(boom.fire.particleEmitter.emit && !boom.smoke.particleEmitter.emit);
		Assert.Equal(0.6f, boom.light.intensity, 2);
		Engine.RunFor(0.12f);
		Assert.True(!boom.fire.particleEmitter.emit && boom.smoke.particleEmitter.emit);
		Assert.Equal(0.6f, boom.light.intensity, 2);
		Engine.RunFor(0.14f);
		Assert.False(boom.smoke.particleEmitter.emit);
		// The Light was destroyed, and destroying a component removes it from the list, so the
		// light property returns a true null rather than a dead object.
		Assert.Null(boom.light);
		Engine.RunFor(4.7f);
		// The implicit bool conversion reads false once the boom's GameObject has been destroyed,
		// about 5 s after DO.
		Assert.False(boom);
	}
}
