/*
 * Singleton table of per-day entry data from weekdungeon_info.txt, keyed by the day's integer
 * value.
 */
using Version = Galrarel.Version;

[Version("v4")]
public class WeekData : Galrarel.IBaseData<int> {
	public DayType day;// : 요일
	public int enter_cnt; // : 입장권 구매 비용
	/// <summary>
	/// This 3 is overwritten whenever a row is parsed, since the setter always reads the third
	/// column.
	/// </summary>
	public int today_buy_max = 3;
	
	public string[] items {
		set {
			int idx = 0;
			day = (DayType)int.Parse(value[idx++]);
			enter_cnt = int.Parse(value[idx++]);
			today_buy_max = int.Parse(value[idx++]);
		}
	}
	
	public int no {
		get { return (int)day; }
	}
}

public class WeekSheet : Galrarel.DataBox<int, WeekData> {
	private static WeekSheet _this;
	
	private WeekSheet() : base("weekdungeon_info.txt") {
		WeekSheet._this = this;
	}
	
	public static WeekSheet sheet {
		get {
			if (WeekSheet._this == null)
				WeekSheet._this = new WeekSheet();
			return WeekSheet._this;
		}
	}
}
