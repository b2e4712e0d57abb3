/*
 * Loads world raid reward rows. Init collects them into one WorldRaidReward list per raid number,
 * keeping sheet order and skipping rows with an empty raid number.
 */
using System.Collections.Generic;

public class WorldRaidRewardData : Galrarel.IBaseData<string> {
	public string raidNo;
	public int rankingType;
	public int ranking;
	public string fixItemRewardNo;
	public int order;

	public string[] items {
		set {
			int idx = 0;
			// Columns are raid number, ranking type, ranking, reward group and order; all except
			// the raid number and reward group must be integers.
			raidNo = value[idx++];
			rankingType = int.Parse(value[idx++]);
			ranking = int.Parse(value[idx++]);
			fixItemRewardNo = value[idx++];
			order = int.Parse(value[idx++]);
		}
	}

	public string no {
		get { return raidNo; }
	}
}

public class WorldRaidReward {
	public string _no;
	public WorldRaidReward(string no) {
		this._no = no;
		limits = new List<WorldRaidRewardData>();
	}

	public string no {
		get { return _no; }
	}
	public List<WorldRaidRewardData> limits {
		get;
		private set;
	}

	public void AddData(WorldRaidRewardData d) {
		limits.Add(d);
	}
}

public class WorldRaidRewardSheet : Galrarel.DataList<string, WorldRaidRewardData> {
	private static WorldRaidRewardSheet _this;
	private Dictionary<string, WorldRaidReward> groups;
	private WorldRaidRewardSheet() : base("worldraid_rw.txt") {
		WorldRaidRewardSheet._this = this;
	}
	public static WorldRaidRewardSheet sheet {
		get {
			if (WorldRaidRewardSheet._this == null)
				WorldRaidRewardSheet._this = new WorldRaidRewardSheet();
			return WorldRaidRewardSheet._this;
		}
	}

	public override void Init() {
		groups = new Dictionary<string, WorldRaidReward>();
		List<WorldRaidRewardData> list = GetAllItems();
		// For example, rows for R1, R1, an empty number and R2 give R1 with two entries and R2
		// with one.
		for (int i = 0, cnt = list.Count; i < cnt; i++) {
			WorldRaidRewardData data = list[i];
			// Skipping empty numbers also keeps a null key out of the dictionary, where Add would
			// throw.
			if(string.IsNullOrEmpty(data.no))
				continue;
			if(!ContainsGroup(data.no))
				CreateGroup(data.no);
			WorldRaidReward temp = GetGroup(data.no);
			temp.AddData(data);
		}
	}

	public bool ContainsGroup(string no) {
		return groups.ContainsKey(no);
	}

	public WorldRaidReward GetGroup(string no) {
		if(!ContainsGroup(no))
			return null;
		return groups[no];
	}
	/// <summary>
	/// Returns false without replacing an existing group, so that group's rows are kept.
	/// </summary>
	public bool CreateGroup(string no) {
		if(ContainsGroup(no))
			return false;
		groups.Add(no, new WorldRaidReward(no));
		return true;
	}
}
