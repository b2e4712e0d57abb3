/// <summary>
/// A fixed reward: up to three items with their counts (item "0" for an empty slot).
/// </summary>
public class FixItemRewardData : Galrarel.IBaseData<string> {
	private string _no;
	public string item_01;
	public int cnt_01;
	public string item_02;
	public int cnt_02;
	public string item_03;
	public int cnt_03;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			item_01 = value[idx++];
			cnt_01 = int.Parse(value[idx++]);
			item_02 = value[idx++];
			cnt_02 = int.Parse(value[idx++]);
			item_03 = value[idx++];
			cnt_03 = int.Parse(value[idx++]);
		}
	}

	public string no {
		get { return _no; }
	}
}
