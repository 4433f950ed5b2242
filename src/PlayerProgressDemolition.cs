/*
 * Game layer over PlayerProgress. When the base Awake calls Init, it registers 110 leaderboards,
 * 35 achievements and two blobs under the "am_d3d_" prefix, along with Russian achievement titles
 * indexed the same way, and starts the purchase system. Completing a level maps the level number
 * to a star position in the string blob, raises the local high score and submits it through
 * OpenFeintFacade. Every unlock goes through a wrapper that shows a popup and forwards to
 * OpenFeint. The aerobomb count is kept in a raw PlayerPrefs int, and purchases keep their item
 * and callback in statics until BuyCallback runs.
 */
using System;
using UnityEngine;

[System.Serializable]
public partial class PlayerProgressDemolition : PlayerProgress {

	/// <summary>
	/// Assigned only in Start, which runs after Awake and Init; OpenDashboard, LevelComplete and
	/// UnlockAchievement call it and so rely on Start having run.
	/// </summary>
	[System.NonSerialized]
	private static OpenFeintFacade openFeint = null;

	/// <summary>
	/// With 6, (6-1)*20 = 100, and adding 10 gives 110 star positions, one for each of the 110
	/// leaderboards.
	/// </summary>
	[System.NonSerialized]
	public static int LOCATION_COUNT = 6;

	public virtual void Start (){
		openFeint = new OpenFeintFacade();
		if (!openFeint.isUserLoggedIn() && !openFeint.isInitialized()){
			Debug.Log("---- INIT OpenFeint ----");
			// Initializes only when the facade reports neither a logged-in user nor an earlier
			// initialization.
			openFeint.Init (appName, key, secret, id, 1);
		}
	}

	[System.NonSerialized]
	private static string appName = "Demolition 3D";
	[System.NonSerialized]
	private static string key = "YOUR_OPENFEINT_KEY";
	[System.NonSerialized]
	private static string secret = "YOUR_OPENFEINT_SECRET";
	[System.NonSerialized]
	private static string id = "YOUR_OPENFEINT_APP_ID";

	[System.NonSerialized]
	public static int MAX_SKIP_COUNT = 3;
	[System.NonSerialized]
	public static int HALF_MAX_SCORE = 100000;
	[System.NonSerialized]
	public static int MAX_SCORE = 1000000;


	[System.NonSerialized]
	public static string DEFAULT_NAME = "Anonymous"; 

	/// <summary>
	/// Cached name; null until the first GetPlayerName or SetPlayerName.
	/// </summary>
	[System.NonSerialized]
	private static string _playerName = null;
	[System.NonSerialized]
	private static string _playerNameKey = "am_d3d_player_name";

	public static void OpenDashboard () {
		openFeint.OpenDashboard();
	}
	    
	public static string GetPlayerName (){
		// DEFAULT_NAME applies only when the key is missing, so an empty name stored by
		// SetPlayerName is read back as empty on every call.
		if (String.IsNullOrEmpty(_playerName))
			_playerName = PlayerPrefs.GetString(_playerNameKey, DEFAULT_NAME);
		return _playerName;
	}

	public static void SetPlayerName (string value){
		_playerName = value;
		PlayerPrefs.SetString(_playerNameKey, _playerName);
	}

	public override void Init (){
		// The purchase system is started before the progress tables load; its return value is
		// logged, and InitCallback later records whether purchasing works.
		Debug.Log(DM3D_Purchase.Init(InitCallback));
		
		// Array positions are the ids used elsewhere. The leaderboard index is the number passed
		// to NewHighScore and LevelComplete, and achievement indices match the literals in
		// TwitterAchievement, OneTry and BuyCallback. Blob 0 holds two int slots, and OneTry keeps
		// its count in slot 1. Blob 1 is one string slot that holds the stars for each level.
		PlayerProgress.Init("am_d3d_",
			//Leaderboards
			new Leaderboard[] {
				// Feint OF leaderboards
				new Leaderboard("Level 1", 691146), //NL0
				new Leaderboard("Level 2", 691156), //NL1
				new Leaderboard("Level 3", 691166), //NL2
				new Leaderboard("Level 4", 691626), //NL3
				new Leaderboard("Level 5", 691636), //NL4
				new Leaderboard("Level 6", 691646), //NL5
				new Leaderboard("Level 7", 691656), //NL6
				new Leaderboard("Level 8", 691666), //NL7
				new Leaderboard("Level 9", 691676), //NL8
				new Leaderboard("Level 10", 691686), //NL9
				new Leaderboard("Level 11", 691696), //NL10
				new Leaderboard("Level 12", 691706), //NL11
				new Leaderboard("Level 13", 691716), //NL12
				new Leaderboard("Level 14", 691726), //NL13
				new Leaderboard("Level 15", 691736), //NL14
				new Leaderboard("Level 16", 691746), //NL15
				new Leaderboard("Level 17", 691756), //NL16
				new Leaderboard("Level 18", 691766), //NL17
				new Leaderboard("Level 19", 691776), //NL18
				new Leaderboard("Level 20", 691786), //NL19
				new Leaderboard("Level 21", 691796), //NL20
				new Leaderboard("Level 22", 691806), //NL21
				new Leaderboard("Level 23", 691816), //NL22
				new Leaderboard("Level 24", 691826), //NL23
				new Leaderboard("Level 25", 691836), //NL24
				new Leaderboard("Level 26", 691846), //NL25
				new Leaderboard("Level 27", 691856), //NL26
				new Leaderboard("Level 28", 691866), //NL27
				new Leaderboard("Level 29", 691876), //NL28
				new Leaderboard("Level 30", 691886), //NL29
				new Leaderboard("Level 31", 691896), //NL30
				new Leaderboard("Level 32", 691906), //NL31
				new Leaderboard("Level 33", 691916), //NL32
				new Leaderboard("Level 34", 691926), //NL33
				new Leaderboard("Level 35", 691936), //NL34
				new Leaderboard("Level 36", 691946), //NL35
				new Leaderboard("Level 37", 691956), //NL36
				new Leaderboard("Level 38", 691976), //NL37
				new Leaderboard("Level 39", 691986), //NL38
				new Leaderboard("Level 40", 691996), //NL39
				new Leaderboard("Level 41", 692006), //NL40
				new Leaderboard("Level 42", 692016), //NL41
				new Leaderboard("Level 43", 692026), //NL42
				new Leaderboard("Level 44", 692036), //NL43
				new Leaderboard("Level 45", 692046), //NL44
				new Leaderboard("Level 46", 692056), //NL45
				new Leaderboard("Level 47", 692066), //NL46
				new Leaderboard("Level 48", 692076), //NL47
				new Leaderboard("Level 49", 692086), //NL48
				new Leaderboard("Level 50", 692096), //NL49
				new Leaderboard("Level 51", 692106), //NL50
				new Leaderboard("Level 52", 692116), //NL51
				new Leaderboard("Level 53", 692126), //NL52
				new Leaderboard("Level 54", 692136), //NL53
				new Leaderboard("Level 55", 692146), //NL54
				new Leaderboard("Level 56", 692156), //NL55
				new Leaderboard("Level 57", 692166), //NL56
				new Leaderboard("Level 58", 692176), //NL57
				new Leaderboard("Level 59", 692186), //NL58
				new Leaderboard("Level 60", 692196), //NL59
				
				// Feint OF leaderboards
				new Leaderboard("Level 71", 897577), //NL60
				new Leaderboard("Level 72", 897587), //NL61
				new Leaderboard("Level 73", 897597), //NL62
				new Leaderboard("Level 74", 897607), //NL63
				new Leaderboard("Level 75", 897617), //NL64
				new Leaderboard("Level 76", 897627), //NL65
				new Leaderboard("Level 77", 897637), //NL66
				new Leaderboard("Level 78", 897647), //NL67
				new Leaderboard("Level 79", 897657), //NL68
				new Leaderboard("Level 80", 897667), //NL69
				new Leaderboard("Level 81", 897677), //NL70
				new Leaderboard("Level 82", 897687), //NL71
				new Leaderboard("Level 83", 897697), //NL72
				new Leaderboard("Level 84", 897707), //NL73
				new Leaderboard("Level 85", 897717), //NL74
				new Leaderboard("Level 86", 897727), //NL75
				new Leaderboard("Level 87", 897737), //NL76
				new Leaderboard("Level 88", 897747), //NL77
				new Leaderboard("Level 89", 897757), //NL78
				new Leaderboard("Level 90", 897767), //NL79
				
				// Feint OF leaderboards
				new Leaderboard("Level 91", 928497), //NL80
				new Leaderboard("Level 92", 928507), //NL81
				new Leaderboard("Level 93", 928517), //NL82
				new Leaderboard("Level 94", 928537), //NL83
				new Leaderboard("Level 95", 928547), //NL84
				new Leaderboard("Level 96", 928557), //NL85
				new Leaderboard("Level 97", 928567), //NL86
				new Leaderboard("Level 98", 928577), //NL87
				new Leaderboard("Level 99", 928587), //NL88
				new Leaderboard("Level 100", 928597), //NL89
				new Leaderboard("Level 101", 928607), //NL90
				new Leaderboard("Level 102", 928617), //NL91
				new Leaderboard("Level 103", 928627), //NL92
				new Leaderboard("Level 104", 928637), //NL93
				new Leaderboard("Level 105", 928647), //NL94
				new Leaderboard("Level 106", 928657), //NL95
				new Leaderboard("Level 107", 928667), //NL96
				new Leaderboard("Level 108", 928677), //NL97
				new Leaderboard("Level 109", 928687), //NL98
				new Leaderboard("Level 110", 928697), //NL99
				
				// Feint OF leaderboards
				new Leaderboard("Level 61", 692206), //NL100
				new Leaderboard("Level 62", 692216), //NL101
				new Leaderboard("Level 63", 692226), //NL102
				new Leaderboard("Level 64", 692236), //NL103
				new Leaderboard("Level 65", 692246), //NL104
				new Leaderboard("Level 66", 692256), //NL105
				new Leaderboard("Level 67", 692266), //NL106
				new Leaderboard("Level 68", 692276), //NL107
				new Leaderboard("Level 69", 692286), //NL108
				new Leaderboard("Level 70", 692296), //NL109
			},
			
			//Achievements
			new Achievement[] {
				new Achievement("Novice", "Achieve all stars on 3 levels.", 895862), // 0
				new Achievement("Amateur", "Achieve all stars on 7 levels.", 895872), // 1
				new Achievement("Medal Winner", "Achieve all stars on 15 levels.", 895882), // 2
				new Achievement("Honourable", "Achieve all stars on 25 levels.", 895892), // 3
				new Achievement("Master", "Achieve all stars on 40 levels.", 895902), // 4
				new Achievement("Glorious", "Achieve all stars on 55 levels.", 895922), // 5
				new Achievement("I'm the Legend", "Achieve all stars on 70 levels.", 895942), // 6
				new Achievement("London Gold", "Pass all levels of London for gold.", 895962), // 7
				new Achievement("Paris Gold", "Pass all levels of Paris for gold.", 895972), // 8
				new Achievement("New York Gold", "Pass all levels of New York for gold.", 896012), // 9
				new Achievement("Cairo Gold", "Pass all levels of Cairo for gold.", 1216152), // 10
				new Achievement("Shanghai Gold", "Pass all levels of Shanghai for gold.", 1269962), // 11
				new Achievement("Bonus Gold", "Pass all bonus levels for gold.", 896042), // 12
				new Achievement("Goodbye London", "Pass all levels of London.", 896072), // 13
				new Achievement("Goodbye Paris", "Pass all levels of Paris.", 896232), // 14
				new Achievement("Goodbye New York", "Pass all levels of New York.", 896262), // 15
				new Achievement("Goodbye Cairo", "Pass all levels of Cairo.", 1216142), // 16
				new Achievement("Goodbye Shanghai", "Pass all levels of Shanghai.", 1269992), // 17
				new Achievement("Want more", "Pass all bonus levels.", 896282), // 18
				new Achievement("Congratulations", "Pass absolutely all.", 896292), // 19
				new Achievement("Starter", "Pass the 1st level.", 896302), // 20
				new Achievement("Rookie", "Pass 5 levels.", 896312), // 21
				new Achievement("Student", "Pass 10 levels.", 896322), // 22
				new Achievement("Advanced", "Pass 20 levels.", 896332), // 23
				new Achievement("That's It", "Pass 30 levels.", 896342), // 24
				new Achievement("The Best", "Pass 50 levels.", 896352), // 25
				new Achievement("Thrifty", "Pass the level using only 1 bomb.", 896362), // 26
				new Achievement("Wasteful", "Pass the leve using 8 bombs.", 896372), // 27
				new Achievement("Lucky", "Pass the level from the first try.", 896382), // 28
				new Achievement("Sharpshooter", "Pass 3 levels from the first try.", 896392), // 29
				new Achievement("Prof", "Pass 5 levels from the first try.", 896402), // 30
				new Achievement("Who's the Daddy?", "Pass 10 levels from the first try.", 896412), // 31
				new Achievement("Twitter", "Posted the score to Twitter.", 896422), // 32
				new Achievement("Facebook", "Posted the score to Facebook", 896432), // 33
				new Achievement("Super Bomb", "Buy Super Bomb", 1269972), // 34
			},
			
			//Blobs
			new Blob[] {
				new BlobInt("CampProg", 2),
				new BlobString("Ach", 1), 
			}
		);
		
		// UnlockAchievement reads this table with the same index as the achievements array, so the
		// two must keep the same order and length.
		_achievementsRU = new string[] {
			"Новичек", // 0
			"Любитель", // 1
			"Медалист", // 2
			"Почесный взрыватель", // 3
			"Мастер", // 4
			"Великий взрыватель", // 5
			"Я легенда", // 6
			"Золото Лондона", // 7
			"Золото Парижа", // 8
			"Золото Нью Йорка", // 9
			"Золото Каира", // 10
			"Золото Шанхая", // 11
			"Золото за бонусы", // 12
			"Прощай Лондон", // 13
			"Прощай Париж", // 14
			"Прощай Нью Йорк", // 15
			"Прощай Каир", // 16
			"Прощай Шанхай", // 17
			"Хочу еще", // 18
			"Поздравляем!", // 19
			"Первый пошел", // 20
			"Салага", // 21
			"Студент", // 22
			"Продвинутый", // 23
			"То, что надо", // 24
			"Лучший", // 25
			"Экономный", // 26
			"Транжира", // 27
			"Везунчик", // 28
			"Меткий", // 29
			"Спец", // 30
			"Кто тут папочка?", // 31
			"Твиттер", // 32
			"Фейсбук", // 33
			"Супер бомба", // 34
		};
	}

	[System.NonSerialized]
	private static string[] _achievementsRU;

	/// <summary>
	/// Sets the menu name from the OpenFeint name, then re-derives achievements from saved
	/// progress.
	/// </summary>
	protected virtual void UserLogin(string OFName){
		MainMenu.SetPlayerName(OFName);
		UnlockAllAchievementFromProgress();
	}

	// Публикация в таблицу лидеров
	public static new void NewHighScore (int leaderboard, long value){
		PlayerProgress.NewHighScore(leaderboard, value);
	}


	/// <summary>
	/// Sums GetPassCount(i) for i from 0 to LOCATION_COUNT-2, which is five locations when
	/// LOCATION_COUNT is 6.
	/// </summary>
	public static int GetPassCount() {
		int result = 0;
		
		for (int i=0; i<LOCATION_COUNT-1; i++)
			result += GetPassCount(i);
			
		return result;
	}

	/// <summary>
	/// Achievements are re-derived before the menu cups are refreshed.
	/// </summary>
	protected virtual void ProgressLoaded(){
		UnlockAllAchievementFromProgress();
		
		MainMenu.showCup = false;
		MainMenu.SetCups();
	}

	/// <summary>
	/// With LOCATION_COUNT 6: numbers 0-59 stay the same, numbers 60-99 go up by 10 to 70-109, and
	/// 100 and above go down by 40, so 100 becomes 60 and 109 becomes 69. For example, 75 gives 85
	/// and 104 gives 64.
	/// </summary>
	public static int LevelNumberToLeaderboardNumber(int levelNumber) {
		int calcNumber = levelNumber;
		
		if (levelNumber>59 && levelNumber<(LOCATION_COUNT-1)*20 )
			calcNumber += 10;
		else if (levelNumber>=(LOCATION_COUNT-1)*20)
			calcNumber -= (LOCATION_COUNT-4)*20;
			
		return calcNumber;
	}

	public static void LevelComplete(int number, int points, int starCount){
		Debug.Log("LevelComplete");
		
		// calcNumber only picks the star position; the score, the leaderboard lookup and the
		// OpenFeint submission below use the raw number.
		int calcNumber = LevelNumberToLeaderboardNumber(number);
		
		int previousPassCount = GetPassCount();

		// Level pass keys
		string starKey = "";
		int i=0;
		// Builds a 110-character string that is blank except for the star digit at calcNumber. For
		// example, calcNumber 3 with 2 stars gives three spaces, then "2", then 106 spaces.
		for (i=0; i<(LOCATION_COUNT-1)*20+10; i++)
			starKey = starKey + ( i==calcNumber ? starCount.ToString("0") : " " );
		
		// BlobString keeps the higher character at each position, and digits outrank spaces, so
		// other levels keep their stored stars and this level's digit can only rise.
		PlayerProgress.SetBlobValue(1, 0, starKey); 
		
		NewHighScore(number, points);
		
		// Submitted on every completion, whether or not NewHighScore raised the local score.
		openFeint.SubmitScore(PlayerProgress._leaderboards[number].ofID.ToString(), points);
		
		UnlockAllAchievementFromProgress();
	}
	   
	public static void RateApp(){
	}
	     
	public static void GiftApp(){
	}
	     
	public static void GetNewApp(){
	}

	public static void TwitterAchievement(){
		UnlockAchievement(32);
	}
	     
	public static void FacebookAchievement(){
		UnlockAchievement(33);
	}

	public static void OneBombPass(){
		UnlockAchievement(26);
	}
	     
	public static void EightBombsPass(){
		UnlockAchievement(27);
	}
	     
	public static void OneTry(){
		// Blob 0 slot 1 is a BlobInt, so the stored count only grows. For example, a stored 2
		// becomes 3, which unlocks achievements 28 and 29; achievement 28 is already unlocked, so
		// it only produces a repeat OpenFeint call.
		int count =  PlayerProgress.GetBlobValueInt(0, 1);
		count++;
		
		if (count>=1)
			UnlockAchievement(28);
			
		if (count>=3)
			UnlockAchievement(29);
			
		if (count>=5)
			UnlockAchievement(30);
			
		if (count>=10)
			UnlockAchievement(31);
			
		PlayerProgress.SetBlobValueInt(0, 1, count);
	}
		
	public static new bool UnlockAchievement ( int achievement) {
		// The popup appears only for a fresh unlock, with the Russian title when Localization
		// reports Russian.
		bool result = PlayerProgress.UnlockAchievement(achievement);

		if (result) {
			// Все действия при успешном разблокировании		
			AchievementShow.Show (0,
				(!Localization.IsRussian()) ? (PlayerProgress._achievements[achievement].title) : _achievementsRU[achievement]);
		}
		
		// Sent on every call, including for achievements that were already unlocked.
		openFeint.UnlockAchievement((int)PlayerProgress._achievements[achievement].ofID);
		
		return result;
	}

	// Purchase
	[System.NonSerialized]
	private static bool _canPurchase = false;

	private static void InitCallback(bool result){
		Debug.Log("InitCallback "+result);
		
		// The only writer of _canPurchase; UseAerobomb reads it to decide whether to start a
		// purchase.
		_canPurchase = result;
	}

	public static bool IsAerobombAvailable(){
		// Availability comes from AM_Purchase.canPurchase, not from the _canPurchase flag set by
		// InitCallback.
		return AM_Purchase.canPurchase;
	}

	[System.NonSerialized]
	private static Action<bool> _callback;
	[System.NonSerialized]
	private static DM3D_ITEM _item;

	private static void BuyCallback(bool result){
		Debug.Log("BuyCallback "+result);
		
		AchievementShow.Show (0, 
		  ( result ) ?( (!Localization.IsRussian()) ? "InApp Purchase done" : "Покупка прошла успешно") : ( (!Localization.IsRussian()) ? "InApp Purchase failed" : "Ошибка покупки") );

		if (result) {
			UnlockAchievement(34);
			
			switch (_item) {
			case DM3D_ITEM.AEROBOMB:
				// Sets rather than adds, so a single aerobomb leaves 2 and the pack leaves 9,
				// whatever the count was. This raw key is separate from blob 0, whose slot keys
				// add the user part and a three-digit suffix.
				PlayerPrefs.SetInt ("am_d3d__bl_" + "CampProg", 2);
				break;
			case DM3D_ITEM.AEROBOMB_PACK5:
				PlayerPrefs.SetInt ("am_d3d__bl_" + "CampProg", 9);
				break;
			}
		}
		
		// Uses the callback stored by UseAerobomb before the purchase started.
		_callback(result);
	}

	public static int GetAerobombCount(){
		// A missing key counts as one aerobomb.
		return PlayerPrefs.GetInt("am_d3d__bl_CampProg", 1);
	}

	public static void UseAerobomb(){
		// No lower bound: with the key missing, the first call stores 0, and a further call would
		// store -1.
		PlayerPrefs.SetInt("am_d3d__bl_CampProg", PlayerPrefs.GetInt("am_d3d__bl_CampProg", 1)-1);
	}

	public static void UseAerobomb(DM3D_ITEM item, Action<bool> callback){
		_item = item;
		
		// Первое использование
		if (!PlayerPrefs.HasKey("am_d3d__bl_CampProg")) {
			PlayerPrefs.SetInt("am_d3d__bl_CampProg", 0);
			callback(true);
			return;
		}
		
		AchievementShow.Show (0, (!Localization.IsRussian()) ? "!Waiting..." : "!Ожидание...");
		
		// Without a working purchase system, the player sees a failure, initialization is retried,
		// and the caller gets false at once.
		if (_canPurchase) {
			_callback = callback;
			DM3D_Purchase.BuyItem(item, BuyCallback);
		} else {
			AchievementShow.Show (0, (!Localization.IsRussian()) ? "InApp Purchase failed" : "Ошибка покупки");
			DM3D_Purchase.Init(InitCallback);
			
			callback(false);
		}
	}
}
