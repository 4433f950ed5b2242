using UnityEngine;

/// <summary>
/// Passes counted from the star blob, and the achievements that progress earns.
/// </summary>
public partial class PlayerProgressDemolition {
	
	/// <summary>
	/// Levels passed in a location: locations 0 to 4 hold levels 20*l to 20*l+19, the last one the
	/// bonus levels 100 to 109.
	/// </summary>
	public static int GetPassCount (int location) {
		return CountLevels(location, ' ');
	}
	
	private static int GetLevelCount (int location) {
		return (location < LOCATION_COUNT-1) ? 20 : 10;
	}
	
	/// <summary>
	/// Levels of a location whose star place holds more than the given character: ' ' counts
	/// passes, '2' counts levels with all three stars.
	/// </summary>
	private static int CountLevels (int location, char above) {
		string stars = PlayerProgress.GetBlobValue(1, 0);
		int first = location*20;
		int result = 0;
		for (int level = first; level < first+GetLevelCount(location); level++) {
			int place = LevelNumberToLeaderboardNumber(level);
			if (place < stars.Length && stars[place] > above)
				result++;
		}
		return result;
	}
	
	public static void UnlockAllAchievementFromProgress () {
		int[] allStarGoals = new int[] {3, 7, 15, 25, 40, 55, 70};
		int[] passGoals = new int[] {1, 5, 10, 20, 30, 50};
		int allStarCount = 0;
		bool allPassed = true;
		
		for (int location=0; location<LOCATION_COUNT; location++) {
			int allStars = CountLevels(location, '2');
			if (location < LOCATION_COUNT-1)
				allStarCount += allStars;
			if (allStars == GetLevelCount(location))
				UnlockAchievement(7+location);
			if (GetPassCount(location) == GetLevelCount(location))
				UnlockAchievement(13+location);
			else
				allPassed = false;
		}
		if (allPassed)
			UnlockAchievement(19);
		
		for (int i=0; i<allStarGoals.Length; i++)
			if (allStarCount >= allStarGoals[i])
				UnlockAchievement(i);
		
		int passCount = GetPassCount();
		for (int i=0; i<passGoals.Length; i++)
			if (passCount >= passGoals[i])
				UnlockAchievement(20+i);
	}
}
