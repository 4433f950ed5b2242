/*
 * Walks the Tutorial through its levels by calling its static gates in the order a player acts,
 * and checks which hint cloud, finger and marker show after each step. A gate returns whether the
 * current step allows the action, and an allowed action moves the step on. Start builds a tutorial
 * level, with finger and circle textures set before Awake, five wood beams two apart, markers on
 * the first three, and world and interface hint clouds, then runs two frames. The last test drives
 * the main menu with made-up touches instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	Tutorial tutorial;
	HintCloudClass[] hints, interfaceHints;
	BeamClass[] beams;

	static GUITexture Gui (string name)
	{
		// The inset starts with positive width and height, so a mirrored finger shows as a
		// negative one.
		return Make<GUITexture>(name, g => g.pixelInset = new Rect(-10, -20, 40, 60));
	}

	/// <summary>A tutorial level: five beams, three markers, hint clouds, both cameras; two frames run, the
	/// level's tutorial starting in the second.</summary>
	void Start (int level)
	{
		Level(level);
		Make<Camera>("interface camera").gameObject.AddComponent<GameMenu>();
		tutorial = Make<Tutorial>("tutorial", t =>
		{
			t.finger = new[] { Gui("finger"), Gui("finger2") };
			t.circle = new[] { Gui("circle"), Gui("circle2") };
			t.fingerTextures = Enumerable.Range(0, 4).Select(i => new Texture { name = "finger" + i }).ToArray();
			t.posMat = new Material();
		});
		beams = Enumerable.Range(0, 5).Select(i => Beam(BEAM_TYPE.WOOD, new Vector3(2 * i, 0, 0))).ToArray();
		for (int i = 0; i < 3; i++) BombPositionClass.Create(0, 1, BOMB_TYPE.NORMAL, beams[i]);
		hints = Enumerable.Range(0, 7).Select(i => Make<HintCloudClass>("hint", h => { h.index = i; h.text = h.gameObject.AddComponent<TextMesh>(); })).ToArray();
		interfaceHints = Enumerable.Range(0, 16).Select(i => Make<HintCloudClass>("interface hint", h =>
		{
			h.index = i;
			h.isInterface = true;
			h.text = h.gameObject.AddComponent<TextMesh>();
			h.landscapePosition = new Vector3(0.1f * i - 0.8f, 0.5f, 5);
			h.portraitPosition = new Vector3(0.5f, 0.1f * i - 0.8f, 5);
		})).ToArray();
		Engine.Frame();
		Engine.Frame();
	}

	int Shown (HintCloudClass[] clouds)
	{
		// Index of the first active cloud, or -1 when none shows.
		return System.Array.FindIndex(clouds, h => h.gameObject.active);
	}

	[Fact]
	public void J11_LevelOneTutorialLeadsThroughItsSteps ()
	{
		Start(0);
		Assert.Equal(6, Shown(hints));
		Assert.Equal("First_8_levels_are_tutorial_ones,\nand_they_will_tell_you\nabout_the_game.", hints[6].text.text);
		// The first hint is the intro at cloud 6; exploding is refused, and each click steps on,
		// first to cloud 0, then to 1.
		Assert.False(Tutorial.CanExplode());
		Assert.True(Tutorial.WaitForClick());
		Assert.Equal(0, Shown(hints));
		Tutorial.WaitForClick();

		Assert.Equal(1, Shown(hints));
		Assert.True(tutorial.finger[0].gameObject.active);
		Vector3 target = LevelGame.GetHintPoint(1) + new Vector3(0, -0.05f, 0);
		// The camera goes to hint point 1, lowered 0.05, and backed 2.5 along z.
		Assert.Equal(target + new Vector3(0, 0, 2.5f), Camera.main.transform.position);
		Engine.Frame();
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), tutorial.finger[0].transform.position);
		Assert.Same(tutorial.fingerTextures[0], tutorial.finger[0].texture);
		Engine.RunFor(1.3f);
		// The finger starts at the screen centre with texture 0 and has moved on to texture 1 by
		// 1.3 s.
		Assert.Same(tutorial.fingerTextures[1], tutorial.finger[0].texture);
		Tutorial.HideUnhide(false);
		Assert.Equal(-1, Shown(hints));
		Assert.False(tutorial.finger[0].gameObject.active);
		Tutorial.HideUnhide(true);
		Assert.Equal(1, Shown(hints));
		Assert.True(tutorial.finger[0].gameObject.active);
		Assert.False(Tutorial.CanSelectBeam(1));
		// Only beam 0 may be chosen; choosing it moves on to interface hint 0.
		Assert.True(Tutorial.CanSelectBeam(0));

		Assert.Equal(-1, Shown(hints));
		Assert.Equal(0, Shown(interfaceHints));
		Assert.Equal("Blue_bomb_has\nmedium_fragment_dispersion", interfaceHints[0].text.text);
		Tutorial.WaitForClick();

		var marker = (BombPositionClass)BombPositionClass.allBombPositions[0];
		Assert.True(marker.gameObject.active);
		Assert.Equal(-0.66f, marker.transform.localPosition.y, 4);
		Assert.True(Tutorial.CanSetMoveBomb(-0.5f, 2));
		Assert.True(marker.gameObject.active);
		// Moving is allowed anywhere, but the step ends only near the marker at -0.66 on side 2:
		// -0.5 is too far and side 1 is the wrong side.
		Tutorial.CanSetMoveBomb(-0.7f, 1);
		Assert.True(marker.gameObject.active);
		Tutorial.CanSetMoveBomb(-0.7f, 2);
		Assert.False(marker.gameObject.active);

		Assert.Equal(8, Shown(interfaceHints));
		Assert.True(tutorial.finger[1].gameObject.active);
		// Only closing the box without a bomb is allowed here; after beam 1 gets a bomb at 0.06 on
		// side 3, only closing with one is.
		Assert.False(Tutorial.CanCloseBox(true));
		Assert.True(Tutorial.CanCloseBox(false));
		Tutorial.CanSelectBeam(1);
		Assert.True(Tutorial.CanSetMoveBomb(0.06f, 3));
		Assert.False(Tutorial.CanCloseBox(false));
		Assert.Equal(9, Shown(interfaceHints));
		Assert.True(Tutorial.CanCloseBox(true));

		// The detonate hint: the finger is drawn mirrored, and the camera goes back to its start.
		Assert.Equal(7, Shown(interfaceHints));
		// At the detonate hint the finger is mirrored and exploding is finally allowed; clicks are
		// no longer waited for.
		Assert.True(tutorial.finger[0].pixelInset.width < 0);
		Assert.Equal(new Vector3(0, 1, -5), Camera.main.transform.position);
		Assert.True(Tutorial.CanExplode());
		Assert.True(Tutorial.CanSelectBeam(3));
		Assert.False(Tutorial.WaitForClick());
	}

	[Fact]
	public void StepsRefuseTheWrongBombTypeOrderAndHelpPageLevelAfterLevel ()
	{
		Start(2);
		Tutorial.WaitForClick();
		Tutorial.CanShowHeightPlane();
		Tutorial.WaitForClick();
		Tutorial.CanSelectBeam(0);
		Tutorial.WaitForClick();
		Tutorial.CanSetMoveBomb(0, 4);
		Assert.Equal("Change\nbomb_type.", interfaceHints[1].text.text);
		// The wrong type is refused; DOUBLE moves on to hint 9 with a mirrored finger.
		Assert.False(Tutorial.CanSetChangeBomb(BOMB_TYPE.NORMAL));
		Assert.True(Tutorial.CanSetChangeBomb(BOMB_TYPE.DOUBLE));
		Assert.Equal(9, Shown(interfaceHints));
		Assert.True(tutorial.finger[0].pixelInset.width < 0);
		beams[0].bombType = BOMB_TYPE.DOUBLE;
		// A bomb and a triangle are left behind here, so the lists can be checked as empty after
		// the reset.
		BombClass.CreateBomb(beams[0]);
		TriangleClass.Create(new TriangleParameter { width = 1 }, null);
		Engine.Frame();

		// The next level loads: its lists start empty, and its first MoveTo is not undone by the
		// camera's own Start.
		Engine.Reset();
		Start(3);
		Assert.Equal(0, BombClass.allBombs.length);
		// Markers made by Start for the new level are counted; old bombs are not.
		Assert.Equal(3, BombPositionClass.allBombPositions.length);
		TriangleClass.FreezeAll();
		// The camera sits four units back from hint point 2, turned 135 degrees about y.
		Assert.Equal(LevelGame.GetHintPoint(2) - Quaternion.Euler(0, 135, 0) * Vector3.forward * 4, Camera.main.transform.position);
		beams[0].bombRotation = 2;
		beams[1].bombRotation = 3;
		Tutorial.WaitForClick();
		Assert.True(Tutorial.CanSelectBeam(beams[0].index));
		Assert.Equal(9, Shown(interfaceHints));
		Tutorial.CanCloseBox(true);
		Tutorial.CanSelectBeam(1);
		Tutorial.CanSetChangeBomb(BOMB_TYPE.DOUBLE);
		Assert.Equal(BOMB_TYPE.DOUBLE, Tutorial.GetBombType(1));
		Assert.Equal(10, Shown(interfaceHints));
		Tutorial.WaitForClick();
		// Order 2 is refused, with the finger flipped upside down; order 1 is taken.
		Assert.False(Tutorial.CanSetOrder(2));
		Assert.True(tutorial.finger[0].pixelInset.height < 0);
		Assert.True(Tutorial.CanSetOrder(1));

		// With the level made before the tutorial, its first hint is in the tutorial's language;
		// turning the device moves it to its portrait place and back.
		Fresh();
		Start(7);
		Assert.Equal("Tap_here\nfor_hints", interfaceHints[4].text.text);
		Make<RotateScreen4>("rotate");
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Engine.Frame();
		Assert.Equal(interfaceHints[4].portraitPosition, interfaceHints[4].transform.position);
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Engine.Frame();
		Assert.Equal(interfaceHints[4].landscapePosition, interfaceHints[4].transform.position);
		Tutorial.CanHelp(5);
		Tutorial.WaitForClick();
		// After the help step, page 1 is refused, and page 2 changes the text of hint 12.
		Assert.False(Tutorial.CanHelp(1));
		Assert.Equal(12, Shown(interfaceHints));
		Assert.Equal("Tap_here\nfor_hints", interfaceHints[12].text.text);
		Assert.True(Tutorial.CanHelp(2));
		Assert.Equal("How_will_the_height_affect\nsuccessful_level_completion", interfaceHints[12].text.text);
	}

	[Fact]
	public void ResetSkipsTheSuperBombHintUnlessItSellsAndDoesNotRestartALevel ()
	{
		Start(4);
		Assert.Equal(-1, Shown(interfaceHints));
		Assert.Equal(0, Shown(hints));
		Tutorial.WaitForClick();
		Tutorial.Reset(4);
		// Reset on the same level does not start it over; the next hint, 1, shows.
		Assert.Equal(1, Shown(hints));

		Fresh();
		AM_Purchase.canPurchase = true;
		Start(4);
		// Only when billing can sell is the super-bomb hint, 15, shown.
		Assert.Equal(15, Shown(interfaceHints));
		Assert.Equal("You_can_demolish\na_whole_level_and_get\nmaximum_bonuses_with_this_bomb.", interfaceHints[15].text.text);

		Tutorial.ResetTutorial();
		Assert.Equal(-1, Shown(interfaceHints));
		Assert.False(tutorial.finger[0].gameObject.active || tutorial.finger[1].gameObject.active);
		// After ResetTutorial every gate allows its action, no click is waited for, and every
		// marker is hidden.
		Assert.True(Tutorial.CanSelectBeam(2) && Tutorial.CanSetChangeBomb(BOMB_TYPE.VACUUM) && Tutorial.CanExplode() && Tutorial.CanClear() && Tutorial.CanHelp(9));
		Assert.False(Tutorial.WaitForClick());
		Assert.All(BombPositionClass.allBombPositions.Cast<BombPositionClass>(), m => Assert.False(m.gameObject.active));
	}

	/// <summary>A finger put down for a frame, lifted the next, as a device reports a tap.</summary>
	static void Tap (int finger, Vector2 position)
	{
		// The same touch goes from Began to Ended one frame apart, and then the list is cleared.
		Input.touches = new[] { new Touch { fingerId = finger, position = position, phase = TouchPhase.Began } };
		Engine.Frame();
		Input.touches[0].phase = TouchPhase.Ended;
		Engine.Frame();
		Input.touches = new Touch[0];
	}

	[Fact]
	public void J14_MenuFindsTheFirstNewTouchAndPlaysTheButton ()
	{
		MainMenu menu = Menu();
		Engine.Frame();
		// The menu's layer 8 is given to its cups, name and button.
		Assert.All(new[] { menu.cups[5], menu.playerName.gameObject, menu.buttons[0] }, go => Assert.Equal(8, go.layer));
		Animation anim = menu.buttons[0].animation;
		var onButton = new Vector2(480, 320);
		// The only touch that has just begun is off the button, so the moved one on it starts
		// nothing.
		Input.touches = new[] { new Touch { fingerId = 1, position = onButton, phase = TouchPhase.Moved }, new Touch { fingerId = 2, position = new Vector2(10, 10), phase = TouchPhase.Began } };
		Engine.Frame();
		Input.touches = new Touch[0];
		Engine.RunFor(0.2f);
		Assert.False(anim.isPlaying);

		Tap(3, onButton);
		Engine.RunFor(0.1f);
		Assert.True(anim.IsPlaying("button_click"));
		// The click plays at 0.35 speed, then the release plays at 0.5 speed 0.3 s later.
		Assert.Equal(0.35f, anim["button_click"].speed, 4);
		Engine.RunFor(0.3f);
		Assert.True(anim.IsPlaying("button_release"));
		Assert.Equal(0.5f, anim["button_release"].speed, 4);
		anim.Stop();
		// A tap while the button plays is not taken; once it is ready, a new one is.
		Tap(4, onButton);
		// The tap made at once is ignored; once the button is ready again, a new tap plays the
		// click.
		Engine.RunFor(0.8f);
		Assert.False(anim.isPlaying);
		Engine.RunFor(0.3f);
		Tap(5, onButton);
		Engine.RunFor(0.1f);
		Assert.True(anim.IsPlaying("button_click"));
	}
}
