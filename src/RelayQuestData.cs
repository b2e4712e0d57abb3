/// <summary>
/// One relay quest: reach goal counts of the RelayQuestType type (for TargetBattleClear, of
/// battles cleared at target), rewarded with cnt of item_no.
/// </summary>
public class RelayQuestData : Galrarel.IBaseData<int> {
	public int q_no;
	public int type;
	public string target;
	public int goal;
	public string item_no;
	public int cnt;

	public string[] items {
		set {
			int idx = 0;
			q_no = int.Parse(value[idx++]);
			type = int.Parse(value[idx++]);
			target = value[idx++];
			goal = int.Parse(value[idx++]);
			item_no = value[idx++];
			cnt = int.Parse(value[idx++]);
		}
	}

	public int no {
		get { return q_no; }
	}
}
