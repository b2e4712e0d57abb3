/// <summary>
/// One area of a field: its cells are walked on map, with monsters from the random group
/// monGroup at monLv and the boss group bossGroup in the last cell; ap is the cost to enter.
/// </summary>
public class AreaData : Galrarel.IBaseData<string> {
	private string _no;
	public string fno;
	public int hard_mode;
	public string open;
	public int cellCount;
	public int map;
	public string bgm;
	public string monGroup;
	public int monLv;
	public string bossGroup;
	public int ap;
	public string normalItemRewardNo;
	public string areaItemRewardNo;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			fno = value[idx++];
			hard_mode = int.Parse(value[idx++]);
			open = value[idx++];
			cellCount = int.Parse(value[idx++]);
			map = int.Parse(value[idx++]);
			bgm = value[idx++];
			monGroup = value[idx++];
			monLv = int.Parse(value[idx++]);
			bossGroup = value[idx++];
			ap = int.Parse(value[idx++]);
			normalItemRewardNo = value[idx++];
			areaItemRewardNo = value[idx++];
		}
	}

	public string no {
		get { return _no; }
	}

	public string ano {
		get { return _no; }
	}

	/// <summary>
	/// The area's place in its field: the last two digits of no.
	/// </summary>
	public int idx {
		get { return int.Parse(no) % 100; }
	}

	public string displayName {
		get { return Galrarel.GameString.GetName("area", no); }
	}
}
