/// <summary>
/// Static registry of scene names and scene-tracking state. The constants are names passed to scene
/// loading, inited is a plain flag, and OnAwake is what PatchScene's Awake checks before setting
/// up. Setting currentScene moves its previous value into lastScene, so the two hold the latest
/// pair of names set.
/// </summary>
public static class ReefScene {
	public const string START = "-1 start";
	public const string LOGO = "00 logo";
	public const string PATCH = "01 patch";
	public const string INIT = "01 init";
	public const string RESTART = "01 restart";
	public const string START_BATTLE = "01.1 start battle";
	public const string NEWCHAR = "02.1 new char checker";
	public const string LOBBY = "02 lobby";
	public const string RANKUP_BATTLE = "02.1 rankup battle";
	public const string AREA = "03 area";
	public const string SELECT = "03.1 area select";
	public const string FIELD = "04 field";
	public const string BATTLE = "05 battle";
	public const string GACHA = "06 gacha";
	public const string SPECIAL_SHOP = "06.1 special shop";
	public const string GACHA_RESULT = "06 gacha result";
	public const string COLOSSEUM_LOBBY = "07.1 colosseum lobby";
	public const string COLOSSEUM_BATTLE = "07.2 colosseum battle";
	public const string TOWER_LOBBY = "08.1 tower lobby";
	public const string TOWER_BATTLE = "08.2 tower battle";
	public const string WEEK_LOBBY = "09.1 week lobby";
	public const string WEEK_BATTLE = "09.2 week battle";
	public const string SPECIAL_LOBBY = "10.1 special lobby";
	public const string SPECIAL_BATTLE = "10.2 special battle";
	public const string WORLDBOSS_LOBBY = "10.1 world boss lobby";
	public const string WORLDBOSS_BATTLE = "10.2 world boss battle";

	private static bool m_inited;
	public static bool inited{
		get{ return m_inited; }
		set{ m_inited = value; }
	}

	public static bool OnAwake(){
		return true;
	}
	
	public static string lastScene{
		get{ return _lastScene; }
		// Private setter; lastScene is updated by currentScene's setter rather than by callers.
		private set{ _lastScene = value; }
	}

	public static string currentScene{
		get{ return _currentScene; }
		// Setting LOBBY and then BATTLE leaves lastScene equal to LOBBY and currentScene equal to
		// BATTLE.
		set{
			_lastScene = _currentScene;
			_currentScene = value;
		}
	}
	static string _lastScene = string.Empty;
	static string _currentScene = string.Empty;
}
