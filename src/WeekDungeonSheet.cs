/*
 * Loads weekday dungeon rows, each tied to a day and a difficulty. Init arranges them into a day →
 * difficulty → row table for GetData.
 */
using System.Collections.Generic;
using Version = Galrarel.Version;

[Version("v4")]
public class WeekDungeonData : Galrarel.IBaseData<int> {
	public DayType day;// : 요일
	public string ano;// : 캐릭터 성장 영역 번호
	public int difficulty;// : 난이도
	public int map;// : 맵 번호
	public string fixItemRewardNo;// : 고정 보상 그룹 (가장 많은 진행 층 보상)
	public string sound;// : sound file name
	public string penalty_no;// : 패널티 번호
	
	public string[] items {
		set {
			int idx = 0;
			day = (DayType)int.Parse(value[idx++]);
			ano = value[idx++];
			difficulty = int.Parse(value[idx++]);
			map = int.Parse(value[idx++]);
			fixItemRewardNo = value[idx++];
			sound = value[idx++];
			penalty_no = value[idx++];
		}
	}
	
	public int no {
		// For example, day value 3 at difficulty 2 gives 32. Keys stay distinct only for
		// difficulties 0 to 9, since day 1 at 12 and day 2 at 2 both give 22.
		get { return ((int)day * 10)+difficulty; }
	}
}

public class WeekDungeonSheet : Galrarel.DataBox<int, WeekDungeonData> {
	private static WeekDungeonSheet _this;
	public Dictionary<DayType, Dictionary<int, WeekDungeonData>> group;
	
	private WeekDungeonSheet() : base("weekdungeon_dungeon_info.txt") {
		WeekDungeonSheet._this = this;
	}
	
	public static WeekDungeonSheet sheet {
		get {
			if (WeekDungeonSheet._this == null)
				WeekDungeonSheet._this = new WeekDungeonSheet();
			return WeekDungeonSheet._this;
		}
	}
	
	public override void Init() {
		group = new Dictionary<DayType, Dictionary<int, WeekDungeonData>>();
		List<WeekDungeonData> list = GetAllItems();
		foreach(WeekDungeonData data in list) {
			if(!group.ContainsKey(data.day)) {
				group.Add(data.day, new Dictionary<int, WeekDungeonData>());
			}
			// Only the first row for a given day and difficulty is kept; later ones are skipped
			// without a log.
			if(!group[data.day].ContainsKey(data.difficulty)) {
				group[data.day].Add(data.difficulty, data);
			}
		}
	}
	
	public WeekDungeonData GetData(DayType day, int diff) {
		// A missing day or difficulty throws KeyNotFoundException rather than returning null.
		return group[day][diff];
	}
}
