using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void J1_ProgressIsSavedAndReadBackByANewInit ()
	{
		GameObject progress = Progress().gameObject;
		PlayerProgress.NewHighScore(5, 100);
		PlayerProgress.NewHighScore(5, 50);
		PlayerProgress.NewHighScore(6, 20);
		Assert.True(PlayerProgress.UnlockAchievement(3));
		Assert.False(PlayerProgress.UnlockAchievement(3));
		PlayerProgress.SetBlobValueInt(0, 1, 7);
		PlayerProgress.SetBlobValueInt(0, 1, 3);
		PlayerProgress.SetBlobValue(1, 0, " 2 ");
		PlayerProgress.SetBlobValue(1, 0, "  3");

		Assert.Equal(100, PlayerPrefs.GetInt("am_d3d__lb_691646_p"));
		Object.Destroy(progress);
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
		Assert.Equal(10, PlayerPrefs.GetInt("am_d3d_42_lb_691146_p"));

		Object.Destroy(progress);
		PlayerPrefs.SetString("am_d3d_uid", "7");
		Progress();
		Assert.Equal(0, PlayerProgress.GetScore(0));
		Assert.False(PlayerProgress.IsUnlockAchievement(40));
		Assert.Equal("", PlayerProgress.GetAchievementTitle(40));
	}

	[Fact]
	public void OpenFeintCopiesOfABlobMergeIntoIt ()
	{
		Progress();
		var blob = new BlobString("Ach", 1);
		blob.SetValue(0, "1 ");
		Assert.Equal(new[] { "OF_bl_Ach_000" }, blob.GetForOFPlayerPrefs());
		blob.SaveForOF();
		PlayerPrefs.SetString("OF_bl_Ach_000", " 3");
		blob.LoadFromOF();
		Assert.Equal("13", blob.GetValue(0));

		var count = new BlobInt("CampProg", 1);
		count.SetValue(0, "");
		Assert.Equal("0", count.GetValue(0));
	}
}
