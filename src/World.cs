using System.Collections.Generic;

/// <summary>
/// A world of the story map: its WorldSheet row and the state the server keeps. It opens once
/// its open-limit group is met.
/// </summary>
public class World
{
	public WorldData data { get; private set; }
	public WorldStatus status;

	public World(WorldData data)
	{
		this.data = data;
	}

	public string no { get { return data.no; } }
	public int idx { get { return data.idx; } }
	public string displayName { get { return data.displayName; } }
	public List<OpenLimit> limits { get { return OpenLimitGroupSheet.sheet.GetLimits(data.open); } }
	public bool isOpen { get { return status != WorldStatus.Lock; } }
	public bool isClearOrPerfect { get { return status == WorldStatus.Clear; } }

	/// <summary>
	/// Still locked, with every open limit met.
	/// </summary>
	public bool canOpen { get { return !isOpen && limits.TrueForAll(l => l.isOpen); } }

	/// <summary>
	/// Open, not cleared yet, and every field of it cleared.
	/// </summary>
	public bool canClear { get { return isOpen && !isClearOrPerfect && Reef.user.record.GetFieldList(no).TrueForAll(f => f.isClear); } }
}
