using System.Collections.Generic;

/// <summary>
/// A field of a world: its FieldSheet row and the state the server keeps. It opens once its
/// open-limit group is met, and can be cleared once every normal area in it is ended.
/// </summary>
public class Field
{
	public FieldData data { get; private set; }
	public World world { get; private set; }
	public FieldStatus status;
	public int clear_cnt;
	public List<Area> areas = new List<Area>();

	public Field(FieldData data, World world)
	{
		this.data = data;
		this.world = world;
	}

	public string no { get { return data.no; } }
	public int idx { get { return data.idx; } }
	public string displayName { get { return data.displayName; } }
	public List<OpenLimit> limits { get { return OpenLimitGroupSheet.sheet.GetLimits(data.open); } }
	public bool isOpen { get { return status != FieldStatus.None; } }
	public bool isClear { get { return status == FieldStatus.Clear; } }
	public bool canOpen { get { return !isOpen && limits.TrueForAll(l => l.isOpen); } }
	public bool canClear { get { return isOpen && !isClear && areas.TrueForAll(a => a.isHard || a.isEnd); } }

	/// <summary>
	/// Cleared with the hard areas ended too.
	/// </summary>
	public bool isPerfect { get { return isClear && areas.TrueForAll(a => a.isEnd); } }
}
