// Stand-in for the OpenFeint plug-in (OpenFeintFacade), a sign-in, leaderboard and achievement
// service that is gone. It keeps whether it was initialised and what was sent to it, and no user is
// ever logged in. The plug-in's messages to the game (UserLogin, ProgressLoaded) are sent by whoever
// plays its part.
using System.Collections.Generic;

public class OpenFeintFacade
{
	// The plug-in is one per process, whatever facade object is made.
	public static bool initialized;
	public static int dashboardOpened;
	/// <summary>Each score sent: leaderboard id and points.</summary>
	public static List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
	/// <summary>Each achievement id sent.</summary>
	public static List<int> achievements = new List<int>();

	public bool isUserLoggedIn () { return false; }
	public bool isInitialized () { return initialized; }
	public void Init (string appName, string key, string secret, string id, int flags) { initialized = true; }
	public void OpenDashboard () { dashboardOpened++; }
	public void SubmitScore (string leaderboardId, long score) { scores.Add(new KeyValuePair<string, long>(leaderboardId, score)); }
	public void UnlockAchievement (int achievementId) { achievements.Add(achievementId); }
}
