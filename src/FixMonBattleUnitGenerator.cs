/// <summary>
/// Makes the battle of a fixed monster group: every monster of the group, at its own level and place.
/// </summary>
public class FixMonBattleUnitGenerator
{
    readonly FixMonGroup group;

    public FixMonBattleUnitGenerator(FixMonGroup group)
    {
        this.group = group;
    }

    public BattleUnit Generate()
    {
        BattleUnit unit = new BattleUnit();
        foreach (FixMonGroupData d in group.mons)
        {
            unit.Add(d.monNo, d.lv, d.position);
        }
        return unit;
    }
}
