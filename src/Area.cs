using System.Collections.Generic;

/// <summary>
/// An area of a field: its AreaSheet row (detail) and what the server keeps of it: the state,
/// how often it was ended, and the mission counts. An area is ended once cleared at least once.
/// </summary>
public class Area
{
	public AreaData data { get; private set; }
	public Field field { get; private set; }
	public AreaStatus status;
	public int endCount;
	public int mission_cnt_1;
	public int mission_cnt_2;
	public int mission_cnt_3;
	public int mission_rw;

	public Area(AreaData data, Field field)
	{
		this.data = data;
		this.field = field;
	}

	public void Set(AreaResponse r)
	{
		status = r.status;
		endCount = r.end_cnt;
		mission_cnt_1 = r.mission_cnt_1;
		mission_cnt_2 = r.mission_cnt_2;
		mission_cnt_3 = r.mission_cnt_3;
		mission_rw = r.mission_rw;
	}

	public string no { get { return data.no; } }
	public int idx { get { return data.idx; } }
	public AreaData detail { get { return data; } }
	public World world { get { return field.world; } }
	public string bgm { get { return data.bgm; } }
	public bool isHard { get { return data.hard_mode == 1; } }
	public bool isEnd { get { return endCount > 0; } }
	public List<OpenLimit> limits { get { return OpenLimitGroupSheet.sheet.GetLimits(data.open); } }

	/// <summary>
	/// Not open yet, with every open limit met.
	/// </summary>
	public bool canOpen { get { return status == AreaStatus.None && limits.TrueForAll(l => l.isOpen); } }

	/// <summary>
	/// The cells are the entry cell 0, then the cellCount cells that each hold a battle (the last
	/// the boss): FieldManager steps by cell number and ends on the cell numbered cellCount.
	/// </summary>
	public int CellCount { get { return data.cellCount + 1; } }

	/// <summary>
	/// The cell numbered no, or null past the last.
	/// </summary>
	public Cell GetCell(int no)
	{
		return no < 0 || no >= CellCount ? null : new Cell(this, no);
	}
}
