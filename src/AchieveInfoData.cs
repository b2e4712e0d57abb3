/// <summary>
/// One achievement: reach goal counts of the AchieveKind kind, rewarded with cnt of item_no.
/// </summary>
public class AchieveInfoData : Galrarel.IBaseData<int> {
	private int _no;
	public int kind;
	public int goal;
	public string item_no;
	public int cnt;

	public string[] items {
		set {
			int idx = 0;
			_no = int.Parse(value[idx++]);
			kind = int.Parse(value[idx++]);
			goal = int.Parse(value[idx++]);
			item_no = value[idx++];
			cnt = int.Parse(value[idx++]);
		}
	}

	public int no {
		get { return _no; }
	}
}
