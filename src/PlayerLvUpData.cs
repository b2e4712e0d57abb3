/// <summary>
/// What reaching a player level gives: cnt of item item_no ("0" for nothing).
/// </summary>
public class PlayerLvUpData : Galrarel.IBaseData<int> {
	private int lv;
	public string item_no;
	public int cnt;

	public string[] items {
		set {
			int idx = 0;
			lv = int.Parse(value[idx++]);
			item_no = value[idx++];
			cnt = int.Parse(value[idx++]);
		}
	}

	public int no {
		get { return lv; }
	}
}
