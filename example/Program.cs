// The start. The engine can't be had, so this program does its part: it builds in code the small
// scene the engine would load, runs frames, and prints what the game's code computed.
using UnityEngine;

static class Program
{
	/// <summary>
	/// Make adds the component to a fresh scene object; Prefab does the same but flags the object
	/// isPrefab, which is how the bomb, effect, triangle and sound templates below are marked.
	/// </summary>
	static T Make<T> (string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
	static T Prefab<T> (string name) where T : Component { return new GameObject(name) { isPrefab = true }.AddComponent<T>(); }

	static AudioClip[] Clips (string name, int count)
	{
		var clips = new AudioClip[count];
		// Clips are named from the base and their index, so Clips("music", 7) gives music0 to
		// music6, each one second long.
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + i, length = 1 };
		return clips;
	}

	/// <summary>
	/// The object is named from the lowercased type, such as "wood beam". Its box is 2 long along
	/// y, so its half-length is 1, and the bomb's local y of 0.5 lies inside the range that Cut
	/// clamps to.
	/// </summary>
	static BeamClass Beam (BEAM_TYPE type, float x, BOMB_TYPE bomb)
	{
		var beam = Make<BeamClass>(type.ToString().ToLower() + " beam");
		beam.type = type;
		beam.bombType = bomb;
		beam.bombPosition = 0.5f;
		beam.transform.position = new Vector3(x, 0, 0);
		beam.gameObject.AddComponent<Rigidbody>().mass = 2;
		beam.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 2, 0.1f);
		return beam;
	}

	static void Main ()
	{
		// The progress object, the pop-up, the music with its sound prefab, the main camera.
		Make<PlayerProgressDemolition>("progress");
		var popUp = Make<AchievementShow>("pop-up");
		popUp.gameObject.AddComponent<Renderer>();
		popUp.text = Make<TextMesh>("text");
		popUp.icon = new GameObject("icon");
		var sound = Prefab<Sound>("sound");
		sound.gameObject.AddComponent<AudioSource>();
		sound.explosionClip = Clips("explosion", 4);
		var music = Make<SoundMusic>("music");
		music.soundPrefab = sound;
		music.locationMusic = Clips("music", 7);
		music.locationWithoutMusic = Clips("ambient", 7);
		music._audio = new[] { music.gameObject.AddComponent<AudioSource>(), Make<AudioSource>("ambient") };
		var camera = Make<Camera>("main camera");
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<CameraClass>();

		// Level 21 with its prefabs, a wood and a steel beam, and a loose piece beside the wood.
		var level = Make<LevelGame>("level");
		// Level numbers count from zero, so 20 is the level that the output calls level 21.
		level.levelNumber = 20;
		// Both arrays are indexed by BOMB_TYPE, so they need five places; place 0 (DEFAULT) stays
		// null and the loop fills only 1 to 4.
		level.bombPrefabs = new BombClass[5];
		level.bombFxPrefabs = new GameObject[5];
		for (int t = 1; t < 5; t++)
		{
			level.bombPrefabs[t] = Prefab<BombClass>("bomb");
			level.bombPrefabs[t].type = (BOMB_TYPE)t;
			level.bombFxPrefabs[t] = Prefab<ParticleEmitter>("fx").gameObject;
		}
		level.trianglePrefab = Prefab<TriangleClass>("triangle");
		BeamClass[] beams = { Beam(BEAM_TYPE.WOOD, 0, BOMB_TYPE.NORMAL), Beam(BEAM_TYPE.STEEL, 3, BOMB_TYPE.DOUBLE) };
		// The loose piece sits half a unit in front of the wood beam at the origin and has no
		// parent.
		TriangleClass piece = TriangleClass.Create(new TriangleParameter { position = new Vector3(0, 0.5f, -0.5f), width = 0.4f }, null);
		// A beam enters BeamClass.allBeams only in its Start, so one frame must run before the
		// bombs are placed and before the list is printed.
		Engine.Frame();

		foreach (BeamClass beam in beams)
		{
			BombClass bomb = BombClass.CreateBomb(beam);
			System.Console.WriteLine("placed " + bomb.name + " (" + bomb.type + ") on the " + beam.name + " at " + bomb.transform.position);
		}
		BombClass.StartExplosion();
		Engine.RunFor(2);
		System.Console.WriteLine("unexploded bombs left: " + BombClass.IsUnexplodedBombs());
		foreach (BeamClass beam in BeamClass.allBeams)
			System.Console.WriteLine("beam " + beam.index + " " + beam.name + (beam.gameObject.active ? "" : " (gone)") + ", length " + (beam.collider as BoxCollider).size.y
				+ ", turned " + Quaternion.Angle(beam.transform.rotation, Quaternion.identity).ToString("0") + " degrees, pushed " + Forces(beam.rigidbody));
		System.Console.WriteLine("loose piece of mass " + piece.rigidbody.mass.ToString("0.000") + " pushed " + Forces(piece.rigidbody));

		// The level passed at the first try with three stars.
		PlayerProgressDemolition.LevelComplete(20, 12000, 3);
		PlayerProgressDemolition.OneTry();
		// The stars come from place 20 of the star blob, the level's zero-based number.
		System.Console.WriteLine("level 21: stars " + PlayerProgress.GetBlobValue(1, 0)[20] + ", score " + PlayerProgress.GetScore(20) + ", total " + PlayerProgress.GetTotalScore());
		// Every achievement number from 0 to 34 is checked, and each unlocked one is printed.
		for (int a = 0; a < 35; a++)
			if (PlayerProgress.IsUnlockAchievement(a))
				System.Console.WriteLine("achievement unlocked: " + PlayerProgress.GetAchievementTitle(a));
		string shown = null;
		// A text is printed only when it differs from the last one printed, so a pop-up that stays
		// up for many of the 300 frames is printed once.
		for (int frame = 0; frame < 300; frame++, Engine.Frame())
			if (popUp.gameObject.active && popUp.text.text != "" && popUp.text.text != shown)
				System.Console.WriteLine("pop-up shows: " + (shown = popUp.text.text));
	}

	static string Forces (Rigidbody body)
	{
		string result = "";
		foreach (var force in body.forces) result += " " + force.Key;
		// With no recorded force the result is "not at all"; otherwise it is "by" followed by each
		// force vector.
		return result == "" ? "not at all" : "by" + result;
	}
}
