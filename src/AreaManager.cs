using UnityEngine;

/// <summary>
/// The battles of the area being played, drawn when it starts (SetAreaStart reports each one's
/// monster count and mean level): one for each cell after the entry cell, the last cell holding
/// the area's boss group. A won battle is cleared, so its cell is passed freely afterwards.
/// </summary>
[Version("v4")]
public class AreaManager
{
	public Area area { get; private set; }

	BattleUnit[] battles;

	public AreaManager(Area area)
	{
		this.area = area;

		int last = area.CellCount - 1;
		battles = new BattleUnit[area.CellCount];
		for (int no = 1; no < last; ++no) {
			battles[no] = RandomBattle(RandomMonGroupSheet.sheet.GetGroup(area.detail.monGroup), area.detail.monLv);
		}
		battles[last] = new FixMonBattleUnitGenerator(FixMonGroupSheet.sheet.GetGroup(area.detail.bossGroup)).Generate();
	}

	/// <summary>
	/// The battle waiting in cell no, or null when the cell has none (the entry cell, or a cleared one).
	/// </summary>
	public BattleUnit GetBattle(int no)
	{
		if (no < 0 || no >= battles.Length) {
			return null;
		}
		return battles[no];
	}

	public void ClearBattle(int no)
	{
		if (no >= 0 && no < battles.Length) {
			battles[no] = null;
		}
	}

	/// <summary>
	/// One to five monsters of the group, each drawn by its member_rate, at the area's monster
	/// level raised by up to the monster's level_range.
	/// </summary>
	static BattleUnit RandomBattle(RandomMonGroup group, int lv)
	{
		BattleUnit unit = new BattleUnit();
		int count = Random.Range(1, BattleParty.MAX_MEMBER + 1);
		for (int i = 0; i < count; ++i) {
			RandomMonGroupData mon = group.GetMonster();
			unit.Add(mon.monNo, lv + Random.Range(0, mon.level_range + 1), i);
		}
		return unit;
	}
}
