/*
 * Groups weekday dungeon monster rows by dungeon number. Each row names a dungeon, a wave and a
 * fixed monster group number, and WeekMonGroupSheet.Init collects the rows into WeekMonGroup
 * objects keyed by wave. Asking a WeekMonGroup for a wave resolves its group number through
 * FixMonGroupSheet, and a wave it lacks gives null.
 */
using System.Collections.Generic;
using UnityEngine;
using Version = Galrarel.Version;

[Version("v4")]
public class WeekMonGroupData : Galrarel.IBaseData<string> {
	private string dungeonNo;
	public int wave;
	public string fixMonGroupNo;

	public string[] items {
		set {
			int idx = 0;
			// Column order is dungeon number, wave, group number; the wave must parse as an
			// integer.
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

public class WeekMonGroup {
	private string _no;

	public WeekMonGroup(string no) {
		this.no = no;
		this.waves = new Dictionary<int, WeekMonGroupData>();
	}

	public string no {
		get { return _no; }
		private set { _no = value; }
	}

	public Dictionary<int, WeekMonGroupData> waves {
		get;
		private set;
	}

	public int waveCnt {
		get { return waves.Count; }
	}

	public void AddData(WeekMonGroupData d) {
		int key = d.wave;
		// A repeated wave for one dungeon is logged and dropped, so the first row stays.
		if (waves.ContainsKey(key)) {
			Debug.LogErrorFormat("증복된 몬스터 정보 데이터({0}-{1})가 있습니다. 확인해주세요.", no, key);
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

public class WeekMonGroupSheet : Galrarel.DataList<string, WeekMonGroupData> {
	private static WeekMonGroupSheet _this;
	private Dictionary<string, WeekMonGroup> groups;

	private WeekMonGroupSheet() : base("weekdungeon_mon_group.txt") {
		WeekMonGroupSheet._this = this;
	}

	public static WeekMonGroupSheet sheet {
		get {
			if (WeekMonGroupSheet._this == null)
				WeekMonGroupSheet._this = new WeekMonGroupSheet();
			return WeekMonGroupSheet._this;
		}
	}

	public override void Init() {
		groups = new Dictionary<string, WeekMonGroup>();
		List<WeekMonGroupData> list = GetAllItems();
		// For example, rows (W1,1), (W1,2) and (W2,1) give W1 with two waves and W2 with one.
		for (int i = 0, cnt = list.Count; i < cnt; i++) {
			WeekMonGroupData data = list[i];
			if (!groups.ContainsKey(data.no)) {
				groups.Add(data.no, new WeekMonGroup(data.no));
			}
			groups[data.no].AddData(data);
		}
	}

	/// <summary>
	/// groups is built only in Init; an unknown dungeon gives null.
	/// </summary>
	public WeekMonGroup GetMonGroup(string dungeon_no) {
		if (groups.ContainsKey(dungeon_no)) {
			return groups[dungeon_no];
		}
		return null;
	}
}
