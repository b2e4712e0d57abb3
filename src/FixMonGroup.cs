/*
 * Collects the rows of one fixed monster group: FixMonGroupSheet.Init creates one per group number
 * and appends its rows through AddData in table order, and FixMonBattleUnitGenerator walks mons.
 */
using System.Collections.Generic;

/// <summary>
/// The monsters of one fixed group, in table order.
/// </summary>
public class FixMonGroup
{
    public string _no;

    public FixMonGroup( string no )
    {
        _no = no;
        mons = new List<FixMonGroupData>();
    }

    public string no { get { return _no; } }

    public List<FixMonGroupData> mons
    {
        get;
        private set;
    }

    public int count { get { return mons.Count; } }

    public void AddData( FixMonGroupData d )
    {
        mons.Add( d );
    }

    public FixMonGroupData GetMonster( int i )
    {
        // An index outside 0 to count-1 gives null instead of throwing.
        if ( i<0 || i>=mons.Count ) {
            return null;
        }
        return mons[i];
    }
}
