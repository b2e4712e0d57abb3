using System.Collections.Generic;

/// <summary>
/// The battles of an area being explored: one per cell after the first, the last cell holding
/// the area's boss group, the others drawn from its monster group at the area's level (each
/// monster joins by its member_rate, up to level_range levels above). A won battle is cleared.
/// </summary>
public class AreaManager
{
	public Area area { get; private set; }
	Dictionary<int, BattleUnit> battles = new Dictionary<int, BattleUnit>();
	System.Random random = new System.Random();

	public AreaManager(Area area)
	{
		this.area = area;
		for (int i = 1; i < area.CellCount; i++)
			battles.Add(i, i == area.CellCount - 1 ? Boss() : Draw());
	}

	BattleUnit Boss()
	{
		FixMonGroup g = FixMonGroupSheet.sheet.GetGroup(area.data.bossGroup);
		return g == null ? new BattleUnit() : new FixMonBattleUnitGenerator(g).Generate();
	}

	BattleUnit Draw()
	{
		BattleUnit unit = new BattleUnit();
		RandomMonGroup g = RandomMonGroupSheet.sheet.GetGroup(area.data.monGroup);
		if (g == null) return unit;
		for (int i = 0; i < g.count; i++)
		{
			RandomMonGroupData m = g.GetMonster(i);
			if (random.NextDouble() >= m.member_rate) continue;
			unit.Add(m.monNo, area.data.monLv + random.Next(m.level_range + 1), unit.monCount);
		}
		return unit;
	}

	/// <summary>
	/// The battle waiting in the cell, or null when there is none (or it was won).
	/// </summary>
	public BattleUnit GetBattle(int cellNo)
	{
		BattleUnit b;
		return battles.TryGetValue(cellNo, out b) ? b : null;
	}

	public void ClearBattle(int cellNo)
	{
		battles.Remove(cellNo);
	}
}
