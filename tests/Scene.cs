// Test helpers: a fresh start of the program for each test, and the small scenes the engine would load.
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest ()
	{
		Fresh();
	}

	/// <summary>A fresh start of the program: no scene, no prefs, no plug-in state.</summary>
	protected static void Fresh ()
	{
		Engine.Reset();
		OpenFeintFacade.initialized = false;
		OpenFeintFacade.dashboardOpened = 0;
		OpenFeintFacade.scores.Clear();
		OpenFeintFacade.achievements.Clear();
		AM_Purchase.canPurchase = false;
		DM3D_Purchase.answerPaid = false;
		CONST.DISABLE_VERTICAL = false;
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Input.touches = new Touch[0];
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Random.seed = 1;
		PlayerProgressDemolition.SetPlayerName(null);
		PlayerPrefs.DeleteAll();
	}

	protected static T Make<T> (string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>A component whose fields are set before its Awake, as a loaded scene gives them.</summary>
	protected static T Make<T> (string name, System.Action<T> setup) where T : Component
	{
		var go = new GameObject(name) { active = false };
		T component = go.AddComponent<T>();
		setup(component);
		go.active = true;
		return component;
	}

	protected static PlayerProgressDemolition Progress ()
	{
		return Make<PlayerProgressDemolition>("progress");
	}

	protected static T Prefab<T> (string name) where T : Component
	{
		return new GameObject(name) { isPrefab = true }.AddComponent<T>();
	}

	protected static AudioClip[] Clips (string name, int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + i, length = 1 };
		return clips;
	}

	/// <summary>The music object with its sound prefab, as the scenes hold it.</summary>
	protected static SoundMusic Music ()
	{
		Sound sound = Prefab<Sound>("sound");
		sound.gameObject.AddComponent<AudioSource>();
		sound.explosionClip = Clips("explosion", 4);
		sound.setBombClip = Clips("setBomb", 4);
		sound.menuClip = Clips("menu", 4);
		sound.noiseClip = Clips("noise", 2);
		var music = Make<SoundMusic>("music");
		music.soundPrefab = sound;
		music.locationMusic = Clips("music", 7);
		music.locationWithoutMusic = Clips("ambient", 7);
		music._audio = new[] { music.gameObject.AddComponent<AudioSource>(), Make<AudioSource>("ambient") };
		return music;
	}

	/// <summary>A level with its prefabs, hint points, the music and the main camera, made after the level.</summary>
	protected static LevelGame Level (int number)
	{
		Music();
		var level = Make<LevelGame>("level");
		level.levelNumber = number;
		level.bombPrefabs = new BombClass[5];
		level.bombFxPrefabs = new GameObject[5];
		level.bombPositionPrefabs = new BombPositionClass[5];
		for (int t = 1; t < 5; t++)
		{
			level.bombPrefabs[t] = Prefab<BombClass>("bomb");
			level.bombPrefabs[t].type = (BOMB_TYPE)t;
			level.bombFxPrefabs[t] = Prefab<ParticleEmitter>("fx").gameObject;
			level.bombPositionPrefabs[t] = Prefab<BombPositionClass>("marker");
		}
		level.trianglePrefab = Prefab<TriangleClass>("triangle");
		level.hintPoints = new Vector3[8];
		for (int i = 0; i < 8; i++) level.hintPoints[i] = new Vector3(i, 1, 0);
		var camera = Make<Camera>("main camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 1, -5);
		camera.gameObject.AddComponent<CameraClass>();
		return level;
	}

	/// <summary>A beam along y, two long, with a bolt head at each end; it lists itself at the next frame.</summary>
	protected static BeamClass Beam (BEAM_TYPE type, Vector3 position)
	{
		var beam = Make<BeamClass>(type + " beam");
		beam.type = type;
		beam.transform.position = position;
		beam.gameObject.AddComponent<Rigidbody>().mass = 2;
		beam.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 2, 0.1f);
		for (int end = -1; end <= 1; end += 2)
		{
			var bolt = Make<Rigidbody>("bolt");
			bolt.transform.parent = beam.transform;
			bolt.transform.localPosition = new Vector3(0, 0.9f * end, 0);
		}
		return beam;
	}

	/// <summary>A loose piece (a triangle) with a small box; it lists itself at the next frame.</summary>
	protected static Rigidbody Body (Vector3 position, float mass)
	{
		var body = Make<TriangleClass>("body");
		body.rigidbody.mass = mass;
		body.transform.position = position;
		(body.collider as BoxCollider).size = new Vector3(0.2f, 0.2f, 0.2f);
		return body.rigidbody;
	}

	/// <summary>The achievement pop-up: its text and icon are children.</summary>
	protected static AchievementShow PopUp ()
	{
		var popUp = Make<AchievementShow>("popup");
		popUp.gameObject.AddComponent<Renderer>();
		popUp.text = Make<TextMesh>("text");
		popUp.text.transform.parent = popUp.transform;
		popUp.icon = new GameObject("icon");
		popUp.icon.transform.parent = popUp.transform;
		return popUp;
	}

	/// <summary>The main menu on its camera, with the six cups and one button.</summary>
	protected static MainMenu Menu ()
	{
		var camera = Make<Camera>("menu camera");
		camera.gameObject.layer = 8;
		MainMenu menu = camera.gameObject.AddComponent<MainMenu>();
		menu.playerName = Make<TextMesh>("name");
		menu.playerName.transform.parent = menu.transform;
		menu.cups = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			menu.cups[i] = new GameObject("cup" + i);
			menu.cups[i].transform.parent = menu.transform;
		}
		var button = Make<BoxCollider>("play");
		button.size = new Vector3(2.5f, 1, 0.1f);
		button.transform.parent = menu.transform;
		button.transform.localPosition = new Vector3(0, 0, 5);
		button.gameObject.AddComponent<Animation>();
		menu.buttons = new[] { button.gameObject };
		return menu;
	}
}
