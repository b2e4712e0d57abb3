/*
 * Loads user icons from icon_info.txt, each with a sequence number as key, a required player level
 * and an icon name. Init gathers the icons into UserIconGroup buckets by required level, so they
 * can be looked up by level or fetched all at once.
 */
using System.Collections.Generic;
using Version = Galrarel.Version;

[Version("v4")]
public class UserIconData : Galrarel.IBaseData<int> {
	public int seq;
	public int plevel;// : 필요 플레이어 레벨
	public string icon;
	
	public string[] items {
		set {
			int idx = 0;
			seq = int.Parse(value[idx++]);
			plevel = int.Parse(value[idx++]);
			icon = value[idx++];
		}
	}
	
	public int no {
		get { return seq; }
	}
}

[Version("v4")]
public class UserIconGroup {
	public int plevel;
	public List<UserIconData> datas;
	
	public UserIconGroup(int plevel) {
		this.plevel = plevel;
		datas = new List<UserIconData>();
	}
	
	public int count {
		get { return datas.Count; }
	}
	
	public void AddData(UserIconData data) {
		datas.Add(data);
	}
	
}

[Version("v4")]
public class UserIconSheet : Galrarel.DataBox<int, UserIconData> {
	private static UserIconSheet _this;
	private Dictionary<int, UserIconGroup> group;
	
	private UserIconSheet() : base("icon_info.txt") {
		UserIconSheet._this = this;
	}
	
	public static UserIconSheet sheet {
		get {
			if (UserIconSheet._this == null)
				UserIconSheet._this = new UserIconSheet();
			return UserIconSheet._this;
		}
	}
	
	public override void Init() {
		group = new Dictionary<int, UserIconGroup>();
		foreach(UserIconData data in GetAllItems()) {
			// Icons that share a level are appended to one group in sheet order, with no duplicate
			// check.
			if(!group.ContainsKey(data.plevel)) {
				group.Add(data.plevel, new UserIconGroup(data.plevel));
			}
			group[data.plevel].AddData(data);
		}
	}
	
	public UserIconGroup GetGroup(int plevel) {
		if(group.ContainsKey(plevel)) {
			return group[plevel];
		}
		return null;
	}
	/// <summary>
	/// Returns a new list, so callers can change it without touching the index. Its order follows
	/// the dictionary, not the level.
	/// </summary>
	public List<UserIconGroup> GetAllGroup() {
		return new List<UserIconGroup>(group.Values);
	}
}
