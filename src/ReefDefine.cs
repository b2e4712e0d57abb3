/// <summary>
/// Holds game-wide tuning numbers as public static fields in one static class, read by name from
/// elsewhere. Every field except max_enhnace_lv is writable at runtime, so an assignment anywhere
/// changes the value for every later reader.
/// </summary>
public static class ReefDefine
{
	public static int NormalFrameRate = 30;
	public static int BattleFrameRate = 40;

	public static float FieldMoveSpeed = 3.0f;
	public static float FieldPointDist = 4.0f;

	public static float TurnSpeed = 2.5f;

	public static float CellOutDelay = 1.0f;
	public static float CellIdleTime = 20.0f;

	public static float guardDef = 0.2f;
	public static float crit_dmg = 3.0f;
	public static float ele_dmg = 0.3f;
	public static float tired_hp_ratio = 0.5f;

	public static float hasteSpeed = 1.35f;

	public static int maxSellCount = 10;
	public static int maxGrowMaterial = 5;

	public static int maxPetLv = 10;

	public static int petSummonItem1 = 3004011; 
	public static int petSummonItem2 = 3004012; 

	/// <summary>
	/// Read together, the _1 to _4 minimum and maximum levels give ranges that overlap: 10 to 50,
	/// 40 to 80, 70 to 110, and 100 to 999.
	/// </summary>
	public static int worldboss_min_lv_1 = 10;
	public static int worldboss_min_lv_2 = 40;
	public static int worldboss_min_lv_3 = 70;
	public static int worldboss_min_lv_4 = 100;

	public static int worldboss_max_lv_1 = 50;
	public static int worldboss_max_lv_2 = 80;
	public static int worldboss_max_lv_3 = 110;
	public static int worldboss_max_lv_4 = 999;

	public static int worldboss_max_cnt = 5;

	public static MoneyType continueMoneyType = MoneyType.TITAN;
	public static int continuePrice = 100;

	public static int colosseum_max_cnt = 5;
	public static string colosseum_sound = "1012";

	public static int coopraid_make_room_time = 300;

	public static int maxScrollQuestCnt = 3;

	public static int limit_level_weekdungeon = 3;
	public static int limit_level_research = 4;
	public static int limit_level_specialshop = 5;
	public static int limit_level_tower = 5;
	public static int limit_level_battlepocket = 6;

	/// <summary>
	/// With the minimum and maximum both set to 1, this range spans a single channel.
	/// </summary>
	public static int min_chat_channel_no = 1; 
	public static int max_chat_channel_no = 1;
	/// <summary>
	/// This is the only readonly field, so its value is fixed once the type is initialized.
	/// </summary>
	public static readonly int max_enhnace_lv = 10;
}
