using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Singleton MonoBehaviour holding all leaderboards, achievements and blobs in static fields.
/// </summary>
[System.Serializable]
public class PlayerProgress : MonoBehaviour {
	
	[System.NonSerialized]
	protected static PlayerProgress _this;
	
	public bool checkForInstance = true;
	
	// Префикс для ключей Save.
	[System.NonSerialized]
	protected static string PLAYER_PREFS_PREFIX;
	
	// Ключ для сохранения, востановления кода пользователя.
	[System.NonSerialized]
	protected static string USER_ID_KEY = "uid";
	
	// Код пользователя.
	[System.NonSerialized]
	protected static string _current_user_id = string.Empty;
	
	// Список таблиц лидеров
	[System.NonSerialized]
	protected static Leaderboard[] _leaderboards = new Leaderboard[0];

	// Список достижений
	[System.NonSerialized]
	protected static Achievement[] _achievements = new Achievement[0];
	
	// Список блоков данных
	[System.NonSerialized]
	protected static Blob[] _blobs = new Blob[0];
	
	[System.NonSerialized]
	private static PLAYER_PROGRESS_STATE _state = PLAYER_PROGRESS_STATE.OFFLINE;	
	
	[System.NonSerialized]
	private static bool _mustDownload = false;
	[System.NonSerialized]
	private static bool _mustUpload = false;
	[System.NonSerialized]
	private static bool _isProcessing = false;
	
	[System.NonSerialized]
	private static int _current = 0;
			
	public virtual void Awake ()
	{
		// Если данный объект уже есть, уничтожаем его
		if (_this) {
			// With checkForInstance off, a duplicate survives and still runs Init, but does not
			// replace _this.
			if (checkForInstance) {
				Destroy (this.gameObject);
				return;
			}	
		}
		else
			//Если нет, то данный объект становится общим
			_this = this;
		
		// Kept across scene loads so the static progress stays tied to one live object.
		DontDestroyOnLoad (this.gameObject);
		
		this.Init();
	}

	public virtual void Init ()
	{
	}
	
	public static string GetKeyPefix(){
		// Every persisted key starts with prefix, user id and "_"; with an empty user id this is
		// "prefix_".
		return PLAYER_PREFS_PREFIX + _current_user_id + "_";
	}
		
	/// <summary>
	/// Must run before any other static accessor; the arrays start empty and indexing them throws
	/// until then.
	/// </summary>
	public static void Init(string prefix, Leaderboard[] leaderboards, Achievement[] achievements, Blob[] blobs){
		PLAYER_PREFS_PREFIX = prefix;
		
		// Чтение кода пользователя по ключу
		_current_user_id = PlayerPrefs.GetString(PLAYER_PREFS_PREFIX+USER_ID_KEY, string.Empty);

		// Загрузка существующего профиля
		_leaderboards = leaderboards;
		
		_achievements = achievements;
		
		_blobs = blobs;
	
		Load();
	}
		
	// Массовая загрузка данных из локальных данных.
	private static void Load(){
		foreach (Achievement item in _achievements) 
			item.Load();
		
		foreach (Leaderboard item in _leaderboards) 
			item.Load();
		
		// Чтение данных из блоков
		foreach (Blob item in _blobs) 
			item.Load();
	}
	
	// Новый рекорд для Таблицы лидеров, id - индекс таблицы, value - значение 
	public static void NewHighScore(int leaderboard, long value){
		// Новый рекорд случился если полученное значение больше, чем сохраненное
		if (value > _leaderboards[leaderboard].score){
			// Обновление данных в Таблице лидеров
			_leaderboards[leaderboard].score = value;
			// Marks the new record as not yet sent.
			_leaderboards[leaderboard].isSubmit = false;
						
			_leaderboards[leaderboard].Save	();
		}
	}
	
	public static int GetScore(int id){
		// Score is narrowed to int for the caller.
		return (int)_leaderboards[id].score;
	}
	
	public static int GetTotalScore(){
		int result = 0;
		
		for (int i=0; i<_leaderboards.Length; i++)
			result += GetScore(i);
			
		return result;
	}
	
	// Открываем достижение
	public static bool UnlockAchievement ( int achievement){
		// Only the first unlock saves and returns true; repeated calls return false and change
		// nothing.
		if (!_achievements[achievement].isUnlock) {
			// Обновление данных достижения
			_achievements[achievement].isUnlock = true;
			_achievements[achievement].isSubmit = false;
			
			_achievements[achievement].Save();
			
			return true;
		} else
			return false;
	}
			
	// Проверяем открыто ли достижение
	public static bool IsUnlockAchievement (int achievement){
		// Out-of-range indexes above the end give false or empty text; negative indexes are not
		// checked.
		return (achievement<=_achievements.Length-1)?(_achievements[achievement].isUnlock):(false);
	}
	
	public static string GetAchievementTitle (int achievement){
		return (achievement<=_achievements.Length-1)?(_achievements[achievement].title):(string.Empty);
	}
	
	public static string GetAchievementDescription (int achievement){
		return (achievement<=_achievements.Length-1)?(_achievements[achievement].description):(string.Empty);
	}
	
	public static void SetBlobValue (int id1, int id2, string value){
		_blobs[id1].SetValue(id2, value);
	}
	
	public static void SetBlobValueInt (int id1, int id2, int value){
		// Numbers are stored as text; a BlobInt merge keeps the larger of old and new.
		SetBlobValue(id1, id2, value.ToString());
	}
	
	public static void SetBlobValueFloat (int id1, int id2, float value){
		SetBlobValue(id1, id2, value.ToString());
	}
	
	public static string GetBlobValue (int id1, int id2){
		return _blobs[id1].GetValue(id2);
	}	
	
	public static int GetBlobValueInt (int id1, int id2){
		return UnityBuiltins.parseInt(GetBlobValue(id1,id2));
	}
	
	public static float GetBlobValueFloat (int id1, int id2){
		return UnityBuiltins.parseFloat(GetBlobValue(id1,id2));
	}
}
