/*
 * Holds the fixed-monster rows and, once Init runs, sorts them into one FixMonGroup per group
 * number so GetGroup hands back a whole group; before Init the dictionary is empty and every
 * lookup gives null.
 */
using System.Collections.Generic;
using Galrarel;

public class FixMonGroupSheet : DataList<string, FixMonGroupData>
{
    static FixMonGroupSheet _this;

    Dictionary<string, FixMonGroup> groups = new Dictionary<string, FixMonGroup>();

    private FixMonGroupSheet() : base( "fix_mon_group.txt" )
    {
        _this = this;
    }
    public static FixMonGroupSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new FixMonGroupSheet();
            }
            return _this;
        }
    }

    public override void Init()
    {
        // Built anew so a second Init does not append the rows again to the old groups.
        groups = new Dictionary<string, FixMonGroup>();
        List<FixMonGroupData> rows = GetAllItems();
        for ( int i = 0, max = rows.Count; i < max; i++ ) {
            FixMonGroupData d = rows[i];
            // Rows sharing a group number land in one group in table order: rows A then B of the
            // same group give mons [A, B].
            if ( !groups.ContainsKey( d.no ) ) {
                groups.Add( d.no, new FixMonGroup( d.no ) );
            }
            groups[ d.no ].AddData( d );
        }
    }

    /// <summary>
    /// The group, or null for a number with no rows.
    /// </summary>
    public FixMonGroup GetGroup( string no )
    {
        if ( no == null || !groups.ContainsKey( no ) ) {
            return null;
        }
        return groups[ no ];
    }
}
