/*
 * Tests the saved progress behind PlayerProgress and PlayerProgressDemolition. ProgressTests
 * covers scores, achievements and blob values stored in PlayerPrefs, and how a new progress object
 * reads them back. ProgressJobTests covers the game's uses of them: level completion, achievement
 * thresholds, event achievements, the OpenFeintFacade calls, super-bomb billing and the pop-up
 * queue. Every test starts from GameTest's Fresh reset, which clears prefs and the facade's lists
 * and counters. Results are read off the static PlayerProgress readers, the facade's recorded
 * calls and the pop-up's text.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void J1_ProgressIsSavedAndReadBackByANewInit ()
	{
		GameObject progress = Progress().gameObject;
		PlayerProgress.NewHighScore(5, 100);
		// A lower score for the same level does not replace 100; with 20 for level 6 the total is
		// 120.
		PlayerProgress.NewHighScore(5, 50);
		PlayerProgress.NewHighScore(6, 20);
		Assert.True(PlayerProgress.UnlockAchievement(3));
		// UnlockAchievement reports true only the first time.
		Assert.False(PlayerProgress.UnlockAchievement(3));
		PlayerProgress.SetBlobValueInt(0, 1, 7);
		// Writing 3 after 7 leaves 7 to be read back.
		PlayerProgress.SetBlobValueInt(0, 1, 3);
		PlayerProgress.SetBlobValue(1, 0, " 2 ");
		// String blobs merge character by character: " 2 " then "  3" reads back as " 23".
		PlayerProgress.SetBlobValue(1, 0, "  3");

		// The score is already in PlayerPrefs before the object is destroyed.
		Assert.Equal(100, PlayerPrefs.GetInt("am_d3d__lb_691646_p"));
		Object.Destroy(progress);
		// A new progress object reads everything back from PlayerPrefs.
		Progress();
		Assert.Equal(100, PlayerProgress.GetScore(5));
		Assert.Equal(120, PlayerProgress.GetTotalScore());
		Assert.True(PlayerProgress.IsUnlockAchievement(3));
		Assert.Equal("Honourable", PlayerProgress.GetAchievementTitle(3));
		Assert.Equal(7, PlayerProgress.GetBlobValueInt(0, 1));
		Assert.Equal(" 23", PlayerProgress.GetBlobValue(1, 0));
	}

	[Fact]
	public void EachUserIdKeepsItsOwnProgress ()
	{
		PlayerPrefs.SetString("am_d3d_uid", "42");
		GameObject progress = Progress().gameObject;
		PlayerProgress.NewHighScore(0, 10);
		// The prefs key carries the user id.
		Assert.Equal(10, PlayerPrefs.GetInt("am_d3d_42_lb_691146_p"));

		Object.Destroy(progress);
		PlayerPrefs.SetString("am_d3d_uid", "7");
		Progress();
		// Under another user id the same level reads as no score.
		Assert.Equal(0, PlayerProgress.GetScore(0));
	}

	[Fact]
	public void OpenFeintCopiesOfABlobMergeIntoIt ()
	{
		Progress();
		var blob = new BlobString("Ach", 1);
		blob.SetValue(0, "1 ");
		blob.SaveForOF();
		PlayerPrefs.SetString("OF_bl_Ach_000", " 3");
		// Loading the copy merges it into the blob like a write: "1 " and " 3" give "13".
		blob.LoadFromOF();
		Assert.Equal("13", blob.GetValue(0));

		var count = new BlobInt("CampProg", 1);
		count.SetValue(0, "");
		// An int blob set to an empty value reads back as "0".
		Assert.Equal("0", count.GetValue(0));
	}
}

public class ProgressJobTests : GameTest
{
	/// <summary>
	/// The star string: one character per star place.
	/// </summary>
	static string Stars ()
	{
		return PlayerProgress.GetBlobValue(1, 0);
	}

	/// <summary>The progress object, the pop-up and the main menu, started by a frame.</summary>
	static AchievementShow Scene ()
	{
		Progress();
		AchievementShow popUp = PopUp();
		Menu();
		Engine.Frame();
		return popUp;
	}

	[Fact]
	public void J2_LevelCompleteKeepsStarsScoreAndEarnsAchievements ()
	{
		AchievementShow popUp = Scene();
		// Level 65 keeps its stars at place 75, since levels 60 to 99 are moved up by ten places.
		PlayerProgressDemolition.LevelComplete(65, 900, 2);
		Assert.Equal('2', Stars()[75]);
		Assert.Equal(900, PlayerProgress.GetScore(65));
		// The score is posted to the facade under its leaderboard id, and achievement 20's id is
		// sent as well.
		Assert.Equal(new KeyValuePair<string, long>("897627", 900), OpenFeintFacade.scores[0]);
		Assert.True(PlayerProgress.IsUnlockAchievement(20));
		Assert.Contains(896302, OpenFeintFacade.achievements);
		Engine.Frame();
		// The pop-up shows the earned title only after a frame.
		Assert.Equal("Starter", popUp.text.text);

		PlayerProgressDemolition.LevelComplete(65, 500, 1);
		// A worse run, with 1 star and 500 points, changes neither stars nor score.
		Assert.Equal('2', Stars()[75]);
		Assert.Equal(900, PlayerProgress.GetScore(65));
	}

	[Fact]
	public void LevelsMapToTheirStarPlacesAndPassesCountPerLocation ()
	{
		Scene();
		foreach (int level in new[] { 0, 19, 59, 60, 99, 100, 109 })
			PlayerProgressDemolition.LevelComplete(level, 10, 1);
		// Levels 0 to 59 keep their place, 60 to 99 move up by ten, and 100 to 109 move down to 60
		// to 69.
		Assert.Equal(new[] { 0, 19, 59, 70, 109, 60, 69 }, new[] { 0, 19, 59, 60, 99, 100, 109 }.Select(PlayerProgressDemolition.LevelNumberToLeaderboardNumber));
		// Passes are counted by level number in blocks of twenty, with 100 to 109 as the sixth: 0
		// and 19, none, 59, 60, 99, then 100 and 109.
		Assert.Equal(new[] { 2, 0, 1, 1, 1, 2 }, Enumerable.Range(0, 6).Select(PlayerProgressDemolition.GetPassCount));
		Assert.Equal(5, PlayerProgressDemolition.GetPassCount());
		Assert.True(PlayerProgress.IsUnlockAchievement(21));
		Assert.False(PlayerProgress.IsUnlockAchievement(22));
	}

	[Fact]
	public void EachAchievementGroupUnlocksAtItsThreshold ()
	{
		Scene();
		// Every level of London and the bonus at three stars, every level passed.
		char[] stars = new string('1', 110).ToCharArray();
		for (int place = 0; place < 20; place++) stars[place] = '3';
		for (int place = 60; place < 70; place++) stars[place] = '3';
		stars[20] = stars[21] = '3';
		PlayerProgress.SetBlobValue(1, 0, new string(stars));
		PlayerProgressDemolition.UnlockAllAchievementFromProgress();
		bool[] unlocked = Enumerable.Range(0, 26).Select(PlayerProgress.IsUnlockAchievement).ToArray();
		// With these stars, achievements 0 to 2, 7, 12 and 13 to 19 unlock, and the rest of 0 to
		// 19 do not.
		Assert.Equal(new[] { true, true, true, false, false, false, false }, unlocked.Take(7));
		Assert.Equal(new[] { true, false, false, false, false, true }, unlocked.Skip(7).Take(6));
		Assert.All(unlocked.Skip(13).Take(7), Assert.True);

		Engine.Reset();
		Scene();
		// A string only 104 long, with passes at 19 to 21 and three stars at 103, unlocks none of
		// 0 to 19.
		PlayerProgress.SetBlobValue(1, 0, new string(' ', 19) + "111" + new string(' ', 81) + "3");
		PlayerProgressDemolition.UnlockAllAchievementFromProgress();
		unlocked = Enumerable.Range(0, 26).Select(PlayerProgress.IsUnlockAchievement).ToArray();
		Assert.DoesNotContain(true, unlocked.Take(20));
	}

	[Fact]
	public void J3_EventAchievementsUnlockOnceInTheSystemLanguage ()
	{
		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		AchievementShow popUp = Scene();
		PlayerProgressDemolition.TwitterAchievement();
		PlayerProgressDemolition.TwitterAchievement();
		PlayerProgressDemolition.FacebookAchievement();
		PlayerProgressDemolition.OneBombPass();
		PlayerProgressDemolition.EightBombsPass();
		// The facade receives the repeated Twitter call again.
		Assert.Equal(new[] { 896422, 896422, 896432, 896362, 896372 }, OpenFeintFacade.achievements);
		Assert.All(new[] { 26, 27, 32, 33 }, a => Assert.True(PlayerProgress.IsUnlockAchievement(a)));
		Engine.Frame();
		Assert.Equal("Твиттер", popUp.text.text);
		Engine.RunFor(2.1f);
		// The second Twitter call queued no second pop-up: the Facebook title comes next, each
		// shown in Russian.
		Assert.Equal("Фейсбук", popUp.text.text);
	}

	[Fact]
	public void OneTryCountsPassesToItsFourAchievements ()
	{
		Scene();
		var unlockedAt = new List<int>();
		for (int pass = 1; pass <= 10; pass++)
		{
			PlayerProgressDemolition.OneTry();
			foreach (int a in new[] { 28, 29, 30, 31 })
				if (PlayerProgress.IsUnlockAchievement(a) && !unlockedAt.Contains(a * 100)) { unlockedAt.Add(a * 100); unlockedAt.Add(pass); }
		}
		// Each entry pair is the achievement times 100 and the pass that unlocked it: 28 at 1, 29
		// at 3, 30 at 5, 31 at 10.
		Assert.Equal(new[] { 2800, 1, 2900, 3, 3000, 5, 3100, 10 }, unlockedAt);
		Assert.Equal(10, PlayerProgress.GetBlobValueInt(0, 1));
	}

	[Fact]
	public void J4_OpenFeintIsInitialisedOnceAndItsMessagesRun ()
	{
		Scene();
		Assert.True(OpenFeintFacade.initialized);
		// With no name set, the player name falls back to "Anonymous".
		Assert.Equal("Anonymous", PlayerProgressDemolition.GetPlayerName());
		MainMenu menu = (MainMenu)Object.FindObjectOfType(typeof(MainMenu));
		Assert.Equal("Anonymous", menu.playerName.text);
		PlayerProgress.SetBlobValue(1, 0, new string('3', 20));

		GameObject progress = ((PlayerProgress)Object.FindObjectOfType(typeof(PlayerProgressDemolition))).gameObject;
		// A login saves the name to prefs and shows it in the menu; a null login goes back to
		// "Anonymous".
		progress.SendMessage("UserLogin", "Ivan");
		Assert.Equal("Ivan", PlayerPrefs.GetString("am_d3d_player_name"));
		Assert.Equal("Ivan", menu.playerName.text);
		progress.SendMessage("UserLogin", null);
		Assert.Equal("Anonymous", menu.playerName.text);
		// The twenty three-star places set above have unlocked achievement 13 by this point.
		Assert.True(PlayerProgress.IsUnlockAchievement(13));
		MainMenu.showCup = true;
		progress.SendMessage("ProgressLoaded", null);
		Assert.False(MainMenu.showCup);
		// ProgressLoaded clears showCup and shows only the first of the six cups.
		Assert.Equal(new[] { true, false, false, false, false, false }, menu.cups.Select(c => c.active));
		PlayerProgressDemolition.OpenDashboard();
		Assert.Equal(1, OpenFeintFacade.dashboardOpened);

		// A new progress object starts; the plug-in, one per process, is not initialised again.
		TextWriter console = System.Console.Out;
		var log = new StringWriter();
		System.Console.SetOut(log);
		Object.Destroy(progress);
		Progress();
		Engine.Frame();
		System.Console.SetOut(console);
		Assert.DoesNotContain("INIT OpenFeint", log.ToString());
	}

	[Fact]
	public void J5_TheSuperBombIsFreeOnceThenAsksBilling ()
	{
		AchievementShow popUp = Scene();
		LevelGame level = Level(20);
		var number = Make<AeroBombNumber>("number");
		number.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { uv = new Vector2[4] };
		Engine.Frame();
		// The counter's mesh starts with its first uv at (0.2421875, 0).
		Assert.Equal(new Vector2(0.2421875f, 0), number.GetComponent<MeshFilter>().mesh.uv[0]);

		level.StartAeroBomb(DM3D_ITEM.AEROBOMB);
		Assert.True(LevelGame.IsAeroBomb());
		// The first super bomb is free and leaves the count at 0.
		Assert.Equal(0, PlayerProgressDemolition.GetAerobombCount());

		level.StartAeroBomb(DM3D_ITEM.AEROBOMB);
		Assert.False(LevelGame.IsAeroBomb());
		Engine.Frame();
		// The second start asks billing: the pop-up waits, and after 2.1 s shows the failure, with
		// achievement 34 still locked.
		Assert.Equal("!Waiting...", popUp.text.text);
		Engine.RunFor(2.1f);
		Assert.Equal("InApp_Purchase_failed", popUp.text.text);
		Assert.False(PlayerProgress.IsUnlockAchievement(34));
	}

	[Fact]
	public void BillingThatCanSellAnswersUnpaidUnlessATestPays ()
	{
		Scene();
		LevelGame level = Level(20);
		var number = Make<AeroBombNumber>("number");
		number.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { uv = new Vector2[4] };
		level.StartAeroBomb(DM3D_ITEM.AEROBOMB);
		AM_Purchase.canPurchase = true;
		level.StartAeroBomb(DM3D_ITEM.AEROBOMB);

		level.StartAeroBomb(DM3D_ITEM.AEROBOMB);
		// Billing can sell, but with no paid answer the run does not start.
		Assert.False(LevelGame.IsAeroBomb());
		Assert.False(PlayerProgress.IsUnlockAchievement(34));

		DM3D_Purchase.answerPaid = true;
		level.StartAeroBomb(DM3D_ITEM.AEROBOMB_PACK5);
		Assert.True(LevelGame.IsAeroBomb());
		Assert.True(PlayerProgress.IsUnlockAchievement(34));
		// A paid pack starts a run, unlocks achievement 34 and leaves 9 bombs.
		Assert.Equal(9, PlayerProgressDemolition.GetAerobombCount());

		// The bought ones are used before billing is asked again, down to none.
		level.StartAeroBomb(DM3D_ITEM.AEROBOMB_PACK5);
		number.SetNumber();
		Rect cell = new Rect(0, 0.703125f, 0.3515625f, 0.2421875f);
		Vector2[] uv = number.GetComponent<MeshFilter>().mesh.uv;
		// With 8 left, SetNumber writes the corners of this cell in the order top-left,
		// bottom-left, top-right, bottom-right.
		Assert.Equal(new[] { new Vector2(cell.xMin, cell.yMax), new Vector2(cell.xMin, cell.yMin), new Vector2(cell.xMax, cell.yMax), new Vector2(cell.xMax, cell.yMin) }, uv);
		for (int use = 0; use < 8; use++) level.StartAeroBomb(DM3D_ITEM.AEROBOMB_PACK5);
		Assert.True(LevelGame.IsAeroBomb());
		Assert.Equal(0, PlayerProgressDemolition.GetAerobombCount());
		DM3D_Purchase.answerPaid = false;
		level.StartAeroBomb(DM3D_ITEM.AEROBOMB_PACK5);
		Assert.False(LevelGame.IsAeroBomb());
		// With none left and no paid answer, the run fails and the count stays 0.
		Assert.Equal(0, PlayerProgressDemolition.GetAerobombCount());
	}

	[Fact]
	public void J6_ThePopUpShowsEachMessageInTurnThenHides ()
	{
		AchievementShow popUp = Scene();
		Engine.Frame();
		Assert.False(popUp.gameObject.active);
		popUp.Show("#1");
		AchievementShow.Show(0, "Second message");
		// Showing makes the pop-up and its renderer active; both messages are queued.
		Assert.True(popUp.gameObject.active && popUp.renderer.enabled);
		Engine.Frame();
		// The key "#1" is shown as its text; the direct message follows.
		Assert.Equal("You_score_was_posted", popUp.text.text);
		Engine.RunFor(1.9f);
		Assert.Equal("You_score_was_posted", popUp.text.text);
		Engine.RunFor(0.2f);
		// Each message holds for about two seconds: still the first at 1.9 s, the second by 2.1 s.
		Assert.Equal("Second_message", popUp.text.text);
		Engine.RunFor(2.1f);
		Assert.False(popUp.gameObject.active);
		// Once the queue empties, the pop-up and its renderer are turned off.
		Assert.False(popUp.renderer.enabled);

		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		popUp.Show("#3");
		Engine.Frame();
		Assert.Equal("Уже_отправлено", popUp.text.text);
	}
}
