using System.Collections.Generic;

/// <summary>
/// The area being played and the battle waiting in each of its cells. setAreaStart reports the
/// battle of every cell before the last (the boss cell, whose group the server knows); a cell's
/// battle is cleared once won, so GetBattle then gives null and the cell is passed freely.
/// </summary>
public class AreaManager
{
    public Area area { get; private set; }

    readonly Dictionary<int, BattleUnit> battles = new Dictionary<int, BattleUnit>();

    public AreaManager(Area area)
    {
        this.area = area;
    }

    /// <summary>
    /// Places the battle of cell cellNo (numbered from 1).
    /// </summary>
    public void SetBattle(int cellNo, BattleUnit battle)
    {
        battles[cellNo] = battle;
    }

    /// <summary>
    /// The battle still waiting in cell cellNo, or null.
    /// </summary>
    public BattleUnit GetBattle(int cellNo)
    {
        BattleUnit battle;
        return battles.TryGetValue(cellNo, out battle) ? battle : null;
    }

    public void ClearBattle(int cellNo)
    {
        battles.Remove(cellNo);
    }
}
