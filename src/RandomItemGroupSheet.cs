using System.Collections.Generic;
using Galrarel;

/// <summary>
/// A reward table of RandomItemGroupData rows, grouped by their group number into
/// RandomItemGroup; each reward sheet names its own file.
/// </summary>
public class RandomItemGroupSheet : DataList<string, RandomItemGroupData>
{
    Dictionary<string, RandomItemGroup> groups = new Dictionary<string, RandomItemGroup>();

    protected RandomItemGroupSheet( string fileName ) : base( fileName )
    {
    }

    public override void Init()
    {
        groups = new Dictionary<string, RandomItemGroup>();
        List<RandomItemGroupData> rows = GetAllItems();
        for ( int i = 0, max = rows.Count; i < max; i++ ) {
            RandomItemGroupData d = rows[i];
            if ( !groups.ContainsKey( d.no ) ) {
                groups.Add( d.no, new RandomItemGroup( d.no ) );
            }
            groups[ d.no ].AddData( d );
        }
    }

    /// <summary>
    /// The group, or null for a number with no rows.
    /// </summary>
    public RandomItemGroup GetGroup( string no )
    {
        if ( no == null || !groups.ContainsKey( no ) ) {
            return null;
        }
        return groups[ no ];
    }
}
