/*
 * Builds per-dungeon wave tables for special dungeons. Each row names a dungeon, a wave and a
 * fixed monster group number, and SpecialMonGroupSheet.Init sorts the rows by dungeon into
 * SpecialMonGroup objects keyed by wave. Fetching a wave's monsters resolves the stored group
 * number through FixMonGroupSheet, so that sheet must be loaded too.
 */
using System.Collections.Generic;
using UnityEngine;
using Version = Galrarel.Version;

[Version("v4")]
public class SpecialMonGroupData : Galrarel.IBaseData<string> {
	private string dungeonNo;
	public int wave;
	public string fixMonGroupNo;

	public string[] items {
		set {
			int idx = 0;
			// Columns are read in a fixed order: dungeon number, wave, group number. A non-numeric
			// wave makes int.Parse throw.
			dungeonNo = value[idx++];
			wave = int.Parse(value[idx++]);
			fixMonGroupNo = value[idx++];
		}
	}

	public string no {
		get { return dungeonNo;  }
	}

	public FixMonGroup GetMonGroup() {
		return FixMonGroupSheet.sheet.GetGroup(fixMonGroupNo);
	}
}

public class SpecialMonGroup {
	private string _no;

	public SpecialMonGroup(string no) {
		this.no = no;
		this.waves = new Dictionary<int, SpecialMonGroupData>();
	}

	public string no {
		get { return _no; }
		private set { _no = value; }
	}

	public Dictionary<int, SpecialMonGroupData> waves {
		get;
		private set;
	}

	public int waveCnt {
		get { return waves.Count; }
	}

	/// <summary>
	/// The first row for a wave wins; a repeat is logged as an error and dropped.
	/// </summary>
	public void AddData(SpecialMonGroupData d) {
		int key = d.wave;
		if (waves.ContainsKey(key)) {
			Debug.LogErrorFormat("중복된 몬스터 정보 데이터({0}-{1})가 있습니다. 확인해주세요.", no, key);
			return;
		}
		waves.Add(key, d);
	}

	public FixMonGroup GetMonGroup(int w) {
		if (!waves.ContainsKey(w)) {
			return null;
		}
		return waves[w].GetMonGroup();
	}
}

public class SpecialMonGroupSheet : Galrarel.DataList<string, SpecialMonGroupData> {
	private static SpecialMonGroupSheet _this;
	private Dictionary<string, SpecialMonGroup> groups;

	private SpecialMonGroupSheet() : base("specialdungeon_mon_group.txt") {
		SpecialMonGroupSheet._this = this;
	}

	public static SpecialMonGroupSheet sheet {
		get {
			if (SpecialMonGroupSheet._this == null)
				SpecialMonGroupSheet._this = new SpecialMonGroupSheet();
			return SpecialMonGroupSheet._this;
		}
	}

	/// <summary>
	/// For example, rows (D1,1), (D1,2) and (D2,1) give two groups, D1 with waveCnt 2 and D2 with
	/// 1.
	/// </summary>
	public override void Init() {
		groups = new Dictionary<string, SpecialMonGroup>();
		List<SpecialMonGroupData> list = GetAllItems();
		for (int i = 0, cnt = list.Count; i < cnt; i++) {
			SpecialMonGroupData data = list[i];
			if (!groups.ContainsKey(data.no)) {
				groups.Add(data.no, new SpecialMonGroup(data.no));
			}
			groups[data.no].AddData(data);
		}
	}

	/// <summary>
	/// groups exists only after Init; an unknown dungeon gives null.
	/// </summary>
	public SpecialMonGroup GetMonGroup(string dungeon_no) {
		if (groups.ContainsKey(dungeon_no)) {
			return groups[dungeon_no];
		}
		return null;
	}
}
