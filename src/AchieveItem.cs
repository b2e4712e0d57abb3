/// <summary>
/// Tracks one achievement's progress. count starts at -1 and rises through AddCount. isClear holds
/// once count reaches data.goal, if data is set and the item is not yet rewarded.
/// </summary>
[Version("v4")] public class AchieveItem
{
	AchieveInfoData _data;
	bool _isNotified;
	int _count = -1;

	public AchieveInfoData data { get { return _data; } set { _data = value; } }
	public int count { get { return _count; } set { _count = value; } }
	public bool isClear { get { return data == null ? false : count >= data.goal && !isRewarded; } }
	public bool isRewarded { get; set; }
	public void AddCount(int addCount = 1) { count += addCount; }
	public bool isNotified { get { return _isNotified; } set { _isNotified = value; } }
}
