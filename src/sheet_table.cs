/*
 * Defines game data tables. Each row class fills its fields from an array of column strings, read
 * in a fixed order by a running index, and exposes its lookup key through no. Each sheet class is
 * created lazily as a single instance, hands its file name to a DataBox or DataList base, and is
 * reached through its static sheet property. Several sheets override Init to walk GetAllItems and
 * build extra lookups: weighted monster groups, rune make materials, rune pet item lists, skill
 * upgrades by group and level, and soul pieces by job or by job and index. Most of these lookup
 * dictionaries are created inside Init, so the query methods on those sheets need Init to have run
 * first.
 */
using Galrarel;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

[Version("v4")]
public class RandomItemGroupData : IBaseData<string>
{
    int seq;
    public string groupNo;
    public string item;
    public int minCnt;
    public int maxCnt;
    public float rate;

    #region Data Overrides
    /// <summary>
    /// The columns are seq, group number, item, minimum count, maximum count and rate. int.Parse
    /// and float.Parse throw on text that is not a number, and fewer than six entries throws
    /// IndexOutOfRangeException. The rate is parsed with the invariant culture so that "0.5" reads
    /// the same whatever the device locale is.
    /// </summary>
    public string[] items { set {
            int p = 0;
            seq = int.Parse( value[p++] );
            groupNo = value[p++];
            item = value[p++];
            minCnt = int.Parse( value[p++] );
            maxCnt = int.Parse( value[p++] );
            rate = float.Parse( value[p++], CultureInfo.InvariantCulture );
        }
    }
    /// <summary>
    /// The key is the group number, not seq, so several rows of one group share the same key.
    /// </summary>
    public string no { get { return groupNo; } }
    #endregion
}

/// <summary>
/// Holds the item rows of one group number in the order they were added.
/// </summary>
[Version("v4")]
public class RandomItemGroup
{
    public string _no;

    public List<RandomItemGroupData> items;
    public RandomItemGroup( string no )
    {
        _no = no;
        items = new List<RandomItemGroupData>();
    }

    public string no { get { return _no; } }

    public void AddData( RandomItemGroupData d )
    {
        items.Add( d );
    }

    /// <summary>
    /// Builds a new list of the item codes, one per row in insertion order and with duplicates
    /// kept. It returns an empty list when the group has no rows.
    /// </summary>
    public List<string> GetItems()
    {
        List<string> re = new List<string>();
        foreach ( RandomItemGroupData d in items ) {
            re.Add( d.item );
        }
        return re;
    }
}

[System.Obsolete("")]
public struct MonsterData
{
    public int monNo;
    public int minLv;
    public int maxLv;

    public MonsterData( int no, int minLv, int maxLv )
    {
        monNo = no;
        this.minLv = minLv;
        this.maxLv = maxLv;
    }
}

/// <summary>
/// Row of a monster group: a monster with its level range, pick weight and skill levels.
/// </summary>
[Version("v4")]
public class RandomMonGroupData : IBaseData<string>
{
    int seq;
    string groupNo;
    public string monNo;
    public int level_range;
    public float member_rate;
    public int skill_01_lv;
    public int skill_02_lv;
    public int skill_03_lv;
    public int skill_04_lv;
    public int skill_05_lv;
    public int bossSkill_lv;
    public int turn;

    #region Data Overrides
    /// <summary>
    /// Twelve columns in this order: seq, group number, monster number, level range, member rate (a
    /// float), five skill levels, boss skill level and turn. A missing column throws
    /// IndexOutOfRangeException, and a bad number throws FormatException.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            seq = int.Parse( value[p++] );
            groupNo = value[p++];
            monNo = value[p++];
            level_range = int.Parse( value[p++] );
            member_rate = float.Parse( value[p++], CultureInfo.InvariantCulture );
            skill_01_lv = int.Parse( value[p++] );
            skill_02_lv = int.Parse( value[p++] );
            skill_03_lv = int.Parse( value[p++] );
            skill_04_lv = int.Parse( value[p++] );
            skill_05_lv = int.Parse( value[p++] );
            bossSkill_lv = int.Parse( value[p++] );
            turn = int.Parse( value[p++] );
        }
    }
    /// <summary>
    /// The key is the group number, so every monster row of one group shares it.
    /// </summary>
    public string no { get { return groupNo; } }
    #endregion
}

/// <summary>
/// Weighted pool of monsters for one group: a row appears in mons once per unit of its member rate,
/// so a uniform pick over mons favours heavier rows.
/// </summary>
[Version("v4")]
public class RandomMonGroup
{
    public string _no;

    /// <summary>
    /// maxLv starts at 0, so a group whose rows all have negative level ranges still reports 0.
    /// </summary>
    public RandomMonGroup( string no )
    {
        _no = no;
        mons = new List<RandomMonGroupData>();
        maxLv = 0;
    }

    public string no { get { return _no; } }

    public List<RandomMonGroupData> mons
    {
        get;
        private set;
    }

    public int count { get { return mons.Count; } }

    public int maxLv
    {
        get;
        private set;
    }

    /// <summary>
    /// The loop adds d once for each integer i from 0 below member_rate. A rate of 3 gives 3
    /// copies, 2.5 also gives 3 (i = 0, 1, 2), and 0 or a negative rate gives none. Even with no
    /// copies added, maxLv is still raised to the row's level range.
    /// </summary>
    public void AddData( RandomMonGroupData d )
    {
        for ( int i = 0; i < d.member_rate; i++ ) {
            mons.Add( d );
        }
        maxLv = Mathf.Max( maxLv, d.level_range );
    }

    /// <summary>
    /// The index runs over the expanded pool, so a row with 3 copies fills 3 slots. Out-of-range
    /// indices return null instead of throwing.
    /// </summary>
    public RandomMonGroupData GetMonster( int i )
    {
        if ( i<0 || i>=mons.Count ) {
            return null;
        }
        return mons[i];
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so the index is 0 to count-1 and each
    /// copy is equally likely. With rows of 3 and 1 copies, the chances are 3/4 and 1/4. The pool
    /// needs at least one copy: when it is empty the index is 0 and the list indexer throws.
    /// </summary>
    public RandomMonGroupData GetMonster()
    {
        return mons[ Random.Range( 0, count ) ];
    }
    /// <summary>
    /// Linear scan that returns the first entry whose monster number matches, or null when none
    /// does. Duplicate copies of a row are the same object, so the first match is enough.
    /// </summary>
    public RandomMonGroupData FindMonster( string monNo )
    {
        foreach ( RandomMonGroupData d in mons )
        {
            if ( d.monNo == monNo )
            {
                return d;
            }
        }
        return null;
    }
}

[Version("v4")]
public class RandomMonGroupSheet : DataList<string, RandomMonGroupData>
{
    /// <summary>
    /// The single instance. The private constructor stores itself here, and sheet creates the
    /// instance on first access.
    /// </summary>
    static RandomMonGroupSheet _this;

    /// <summary>
    /// Group number to monster group. It is rebuilt by Init and is null until Init runs.
    /// </summary>
    Dictionary<string, RandomMonGroup> groups;

    private RandomMonGroupSheet() : base( "random_mon_group.txt" )
    {
        _this = this;
    }
    public static RandomMonGroupSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RandomMonGroupSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Replaces the groups dictionary, then puts every row into the group named by its key,
    /// creating the group on first sight. Within a group, rows keep the order GetAllItems returns
    /// them in, and each row is expanded by its member rate in AddData.
    /// </summary>
    public override void Init()
    {
        groups = new Dictionary<string, RandomMonGroup>();
        List<RandomMonGroupData> rows = GetAllItems();
        for ( int i = 0, max = rows.Count; i < max; i++ ) {
            RandomMonGroupData d = rows[i];
            if ( !ContainsGroup( d.no ) ) {
                CreateGroup( d.no );
            }
            RandomMonGroup g = GetGroup( d.no );
            g.AddData( d );
        }
    }

    public bool ContainsGroup( string no )
    {
        return groups.ContainsKey( no );
    }

    /// <summary>
    /// Returns null for an unknown group number instead of throwing.
    /// </summary>
    public RandomMonGroup GetGroup( string no )
    {
        if ( !ContainsGroup( no ) ) {
            return null;
        }
        return groups[ no ];
    }

    /// <summary>
    /// Returns false and leaves the existing group untouched when the number is already present, so
    /// Init can call it safely after the ContainsGroup check.
    /// </summary>
    public bool CreateGroup( string no )
    {
        if ( ContainsGroup( no ) ) {
            return false;
        }
        groups.Add( no, new RandomMonGroup( no ) );
        return true;
    }

}

[Version("v4")]
public class RankInfoData : IBaseData<string>
{
    public int rare;
    public RankType rank;
    public int card_cnt;
    public int gold;
    public int max_clv;
    public int max_slv;
    public int pet_cnt;

    /// <summary>
    /// Seven integer columns: rarity, rank, card count, gold, maximum card level, maximum skill
    /// level and pet count. The enum cast accepts any integer, even one with no named RankType
    /// member.
    /// </summary>
    public string[] items { set {
            int p = 0;
            rare = int.Parse( value[p++] );
            rank = (RankType)int.Parse( value[p++] );
            card_cnt = int.Parse( value[p++] );
            gold = int.Parse( value[p++] );
            max_clv = int.Parse( value[p++] );
            max_slv = int.Parse( value[p++] );
            pet_cnt = int.Parse( value[p++] );
        }
    }
    /// <summary>
    /// The composite key is rarity and the rank's integer value joined by an underscore; rarity 3
    /// with rank value 2 gives "3_2".
    /// </summary>
    public string no { get { return string.Format("{0}_{1}", rare, (int)rank); } }
}

[Version("v4")]
public class RankInfoSheet : DataBox<string, RankInfoData>
{
    static RankInfoSheet _this;

    private RankInfoSheet() : base( "rankup_info.txt" )
    {
        _this = this;
    }
    public static RankInfoSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RankInfoSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Builds the key with the same format as RankInfoData.no. If the two formats differed, every
    /// lookup would miss.
    /// </summary>
    public RankInfoData GetItem( int rare, RankType rank )
    {
        string key = string.Format("{0}_{1}", rare, (int)rank );
        return GetItem( key );
    }
}
//---------------------------------------
public class RuneCrackData : IBaseData<string>
{
    public string rune_no;
    public string del_item_01;
    public int cnt_01;
    public string del_item_02;
    public int cnt_02;
    public string del_item_03;
    public int cnt_03;
    public string del_item_04;
    public int cnt_04;
    public string del_item_05;
    public int cnt_05;

    /// <summary>
    /// Eleven columns: the rune number, then five pairs of a removed item code and its count.
    /// </summary>
    public string[] items { set {
            int p = 0;
            rune_no = value[p++];
            del_item_01 = value[p++];
            cnt_01 = int.Parse( value[p++] );
            del_item_02 = value[p++];
            cnt_02 = int.Parse( value[p++] );
            del_item_03 = value[p++];
            cnt_03 = int.Parse( value[p++] );
            del_item_04 = value[p++];
            cnt_04 = int.Parse( value[p++] );
            del_item_05 = value[p++];
            cnt_05 = int.Parse( value[p++] );
        }
    }
    public string no { get { return rune_no; } }
}

public class RuneCrackSheet : DataBox<string, RuneCrackData>
{
    static RuneCrackSheet _this;

    private RuneCrackSheet() : base( "rune_crack.txt" )
    {
        _this = this;
    }
    public static RuneCrackSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RuneCrackSheet();
            }
            return _this;
        }
    }
}

public class RuneEnchantData : IBaseData<string>
{
    public string base_no;
    public int cnt;
    public string result_item;
    public int gold;

    /// <summary>
    /// Four columns: base rune number, count, result item and gold cost. The key is the base
    /// number.
    /// </summary>
    public string[] items { set {
            int p = 0;
            base_no = value[p++];
            cnt = int.Parse( value[p++] );
            result_item = value[p++];
            gold = int.Parse( value[p++] );
        }
    }
    public string no { get { return base_no; } }
}


public class RuneEnchantSheet : DataBox<string, RuneEnchantData>
{
    static RuneEnchantSheet _this;

    private RuneEnchantSheet() : base( "rune_enchant.txt" )
    {
        _this = this;
    }
    public static RuneEnchantSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RuneEnchantSheet();
            }
            return _this;
        }
    }
}

//-----------------------------------
public class RuneInfoData : IBaseData<string>
{
    public string rune_no;
    public string rune_set;
    public int rune_group;
    public int rune_grade;
    public int turn;
    public int option1_no;
    public float option1_val;
    public int option2_no;
    public float option2_val;

    /// <summary>
    /// Nine columns: rune number, set, group, grade, turn, then two option numbers, each followed
    /// by a float value parsed with the invariant culture.
    /// </summary>
    public string[] items { set {
            int p = 0;
            rune_no = value[p++];
            rune_set = value[p++];
            rune_group = int.Parse( value[p++] );
            rune_grade = int.Parse( value[p++] );
            turn = int.Parse( value[p++] );
            option1_no = int.Parse( value[p++] );
            option1_val = float.Parse( value[p++], CultureInfo.InvariantCulture );
            option2_no = int.Parse( value[p++] );
            option2_val = float.Parse( value[p++], CultureInfo.InvariantCulture );
        }
    }
    public string no { get { return rune_no; } }
}

public class RuneInfoSheet : DataBox<string, RuneInfoData>
{
    static RuneInfoSheet _this;

    private RuneInfoSheet() : base( "rune_info.txt" )
    {
        _this = this;
    }
    public static RuneInfoSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RuneInfoSheet();
            }
            return _this;
        }
    }
}

//-------------------------

public class RuneMaterial
{
    /// <summary>
    /// One material requirement: the material code and the quantity needed.
    /// </summary>
    public string material_no;
    public int cnt;

    public RuneMaterial( string no, int cnt )
    {
        material_no = no;
        this.cnt = cnt;
    }
}

public class RuneMakeData : IBaseData<string>
{
    public string make_no;

    public string m_01;
    public int m_01_cnt;
    public string m_02;
    public int m_02_cnt;
    public string m_03;
    public int m_03_cnt;
    public string m_04;
    public int m_04_cnt;
    public string m_05;
    public int m_05_cnt;
    public string m_06;
    public int m_06_cnt;

    public int gold;

    public string output;
    public int output_cnt;

    /// <summary>
    /// Sixteen columns: make number, six material code and count pairs, gold, output item and
    /// output count.
    /// </summary>
    public string[] items { set {
            int p = 0;
            make_no = value[p++];
            m_01 = value[p++];
            m_01_cnt = int.Parse( value[p++] );
            m_02 = value[p++];
            m_02_cnt = int.Parse( value[p++] );
            m_03 = value[p++];
            m_03_cnt = int.Parse( value[p++] );
            m_04 = value[p++];
            m_04_cnt = int.Parse( value[p++] );
            m_05 = value[p++];
            m_05_cnt = int.Parse( value[p++] );
            m_06 = value[p++];
            m_06_cnt = int.Parse( value[p++] );
            gold = int.Parse( value[p++] );
            output = value[p++];
            output_cnt = int.Parse( value[p++] );
        }
    }
    public string no { get { return make_no; } }
}

public class RuneMakeSheet : DataBox<string, RuneMakeData>
{
    static RuneMakeSheet _this;

    /// <summary>
    /// Make number to the list of required materials. It is filled by Init and is null until then.
    /// </summary>
    public Dictionary<string, List<RuneMaterial>> makeMaterials;

    private RuneMakeSheet() : base( "rune_make.txt" )
    {
        _this = this;
    }
    public static RuneMakeSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RuneMakeSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// For each row, the material slots are kept in order m_01 to m_06, skipping any slot whose
    /// code is "0", null or empty. With m_01 "A", m_02 "0" and m_03 "B", the list is [A, B].
    /// Dictionary.Add throws ArgumentException when two rows share a make number.
    /// </summary>
    public override void Init()
    {
        makeMaterials = new Dictionary<string, List<RuneMaterial>>();
        List<RuneMakeData> rows = GetAllItems();
        for (int i = 0, max = rows.Count; i < max; i++)
        {
            List<RuneMaterial> list = new List<RuneMaterial>();
            // The inequality test on a null string does not throw, so the order of the two checks
            // does not matter.
            if (rows[i].m_01 != "0" && !string.IsNullOrEmpty(rows[i].m_01))
            {
                RuneMaterial rm01 = new RuneMaterial(rows[i].m_01, rows[i].m_01_cnt);
                list.Add(rm01);
            }
            if (rows[i].m_02 != "0" && !string.IsNullOrEmpty(rows[i].m_02))
            {
                RuneMaterial rm02 = new RuneMaterial(rows[i].m_02, rows[i].m_02_cnt);
                list.Add(rm02);
            }
            if (rows[i].m_03 != "0" && !string.IsNullOrEmpty(rows[i].m_03))
            {
                RuneMaterial rm03 = new RuneMaterial(rows[i].m_03, rows[i].m_03_cnt);
                list.Add(rm03);
            }
            if (rows[i].m_04 != "0" && !string.IsNullOrEmpty(rows[i].m_04))
            {
                RuneMaterial rm04 = new RuneMaterial(rows[i].m_04, rows[i].m_04_cnt);
                list.Add(rm04);
            }
            if (rows[i].m_05 != "0" && !string.IsNullOrEmpty(rows[i].m_05))
            {
                RuneMaterial rm05 = new RuneMaterial(rows[i].m_05, rows[i].m_05_cnt);
                list.Add(rm05);
            }
            if (rows[i].m_06 != "0" && !string.IsNullOrEmpty(rows[i].m_06))
            {
                RuneMaterial rm06 = new RuneMaterial(rows[i].m_06, rows[i].m_06_cnt);
                list.Add(rm06);
            }
            makeMaterials.Add(rows[i].no, list);
        }
    }

    /// <summary>
    /// Returns false for an unknown make number. Otherwise it returns false at the first material
    /// the user lacks or holds too few of, and true when every entry is covered. A recipe with no
    /// materials returns true.
    /// </summary>
    public bool CanMake( string make_no )
    {
        if ( !makeMaterials.ContainsKey(make_no) ) {
            return false;
        }

        List<RuneMaterial> list = makeMaterials[make_no];
        for ( int i=0, max=list.Count; i<max; i++ ) {
            // A null result from the inventory counts as not owning the material at all.
            Item item = Reef.user.inventory.FindItem( list[i].material_no );

            if ( item == null ) {
                return false;
            }
            if ( item.cnt < list[i].cnt ) {
                return false;
            }
        }
        return true;
    }
}
//-----------------------
public class RunePetData : IBaseData<string>
{
    public string rune_set;
    public string name;
    public string img;
    public string item_no1;
    public string item_no2;
    public string item_no3;
    public string item_no4;
    public string item_no5;
    public string item_no6;

    /// <summary>
    /// Nine text columns: rune set, name, image and six item codes.
    /// </summary>
    public string[] items { set {
            int p = 0;
            rune_set = value[p++];
            name = value[p++];
            img = value[p++];
            item_no1 = value[p++];
            item_no2 = value[p++];
            item_no3 = value[p++];
            item_no4 = value[p++];
            item_no5 = value[p++];
            item_no6 = value[p++];
        }
    }
    public string no { get { return rune_set; } }
}

public class RunePetSheet : DataBox<string, RunePetData>
{
    static RunePetSheet _this;
    /// <summary>
    /// Rune set to the item codes of that set. It is filled by Init and is null until then.
    /// </summary>
    public Dictionary<string, List<string>> groupItems;

    private RunePetSheet() : base( "rune_pet.txt" )
    {
        _this = this;
    }
    public static RunePetSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RunePetSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Builds each set's list from the six item slots in order, dropping "0", null and empty codes
    /// the same way RuneMakeSheet.Init does. A repeated rune set throws on Add.
    /// </summary>
    public override void Init()
    {
        groupItems = new Dictionary<string, List<string>>();
        List<RunePetData> rows = GetAllItems();
        for (int i = 0, max = rows.Count; i < max; i++)
        {
            List<string> list = new List<string>();
            if (rows[i].item_no1 != "0" && !string.IsNullOrEmpty(rows[i].item_no1))
            {
                list.Add(rows[i].item_no1);
            }

            if (rows[i].item_no2 != "0" && !string.IsNullOrEmpty(rows[i].item_no2))
            {
                list.Add(rows[i].item_no2);
            }

            if (rows[i].item_no3 != "0" && !string.IsNullOrEmpty(rows[i].item_no3))
            {
                list.Add(rows[i].item_no3);
            }

            if (rows[i].item_no4 != "0" && !string.IsNullOrEmpty(rows[i].item_no4))
            {
                list.Add(rows[i].item_no4);
            }

            if (rows[i].item_no5 != "0" && !string.IsNullOrEmpty(rows[i].item_no5))
            {
                list.Add(rows[i].item_no5);
            }

            if (rows[i].item_no6 != "0" && !string.IsNullOrEmpty(rows[i].item_no6))
            {
                list.Add(rows[i].item_no6);
            }
            groupItems.Add( rows[i].no, list );
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so changes a caller makes show up in later
    /// calls. Returns null for an unknown set.
    /// </summary>
    public List<string> GetGroupItems( string no )
    {
        if ( groupItems.ContainsKey(no) ) {
            return groupItems[no];
        }
        return null;
    }
}

//------------------------------------
public class RuneSetData : IBaseData<string>
{
    public string rune_set;
    public int set_grade;
    public string option_2set_no;
    public float option_2set_val;
    public string option_3set_no;
    public float option_3set_val;

    /// <summary>
    /// Six columns: rune set, grade, and two option number and float value pairs for the 2-piece
    /// and 3-piece bonuses.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            rune_set = value[p++];
            set_grade = int.Parse( value[p++] );
            option_2set_no = value[p++];
            option_2set_val = float.Parse( value[p++], CultureInfo.InvariantCulture );
            option_3set_no = value[p++];
            option_3set_val = float.Parse( value[p++], CultureInfo.InvariantCulture );
        }
    }
    /// <summary>
    /// The key is the set and grade joined by an underscore; set "R1" at grade 2 gives "R1_2".
    /// </summary>
    public string no { get { return string.Format("{0}_{1}", rune_set, set_grade); } }
}

public class RuneSetSheet : DataBox<string, RuneSetData>
{
    static RuneSetSheet _this;

    private RuneSetSheet() : base( "rune_set.txt" )
    {
        _this = this;
    }
    public static RuneSetSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new RuneSetSheet();
            }
            return _this;
        }
    }
}
//------------------------------------
public class SkillData : IBaseData<int>
{
    int skillNo;
    string name;
    string desc;
    public string icon;
    public Element element;
    public SkillKind kind;
    public AttackType attackType;
    public SkillAction actionType;
    public SkillDamage damageType;

    public int upgradeNo;
    public int maxLv;
    public float maxDist;

    public SkillTarget target;
    public SkillRange range;
    public int repeat;
    public int combo;
    public string throwOb;
    public int damagedEffectNo;
    public int stopFrame;

    /// <summary>
    /// Nineteen columns in fixed order. The enum fields are cast from integers without any range
    /// check. repeat and combo are raised to at least 1, so 0 or -2 becomes 1 and 3 stays 3.
    /// Callers can therefore loop over them without guarding against zero.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            skillNo = int.Parse( value[p++] );
            name = value[p++];
            desc = value[p++];
            icon = value[p++];
            element = (Element)int.Parse( value[p++] );
            kind = (SkillKind)int.Parse( value[p++] );
            attackType = (AttackType)int.Parse( value[p++] );
            actionType = (SkillAction)int.Parse( value[p++] );
            damageType = (SkillDamage)int.Parse( value[p++] );
            upgradeNo = int.Parse( value[p++] );
            maxLv = int.Parse( value[p++] );
            maxDist = float.Parse( value[p++], CultureInfo.InvariantCulture );
            target = (SkillTarget)int.Parse( value[p++] );
            range = (SkillRange)int.Parse( value[p++] );
            repeat = Mathf.Max( 1, int.Parse( value[p++] ) );
            combo = Mathf.Max( 1, int.Parse( value[p++] ) );
            throwOb = value[p++];
            damagedEffectNo = int.Parse(value[p++]);
            stopFrame = int.Parse(value[p++]);
        }
    }

    public int no { get { return skillNo; } }
    /// <summary>
    /// Display text comes from GameString by the "skill" category and skill number, not from the
    /// name and desc columns parsed above.
    /// </summary>
    public string displayName { get { return GameString.GetName( "skill", no); } }
    public string displayDesc { get { return GameString.GetDesc( "skill", no); } }
}

public class SkillSheet : DataBox< int, SkillData >
{
    static SkillSheet _this;

    private SkillSheet() : base( "skill_info.txt" )
    {
        _this = this;
    }
    public static SkillSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SkillSheet();
            }
            return _this;
        }
    }
}

//------------------------------------
public class SkillDetailData : IBaseData<int>
{
    int skillNo;
    public int atk_pattern;
    public float atk;
    public float atk_w;
    public int turn_pattern;
    public int turn;
    public float turn_w;
    public float hit_w;
    public SkillOptionInfo opt1;
    public SkillOptionInfo opt2;

    /// <summary>
    /// Nineteen columns: skill number, attack pattern, attack and its weight, turn pattern, turn
    /// and its weight, hit weight, one shared attack type, then five columns for each of the two
    /// options.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            skillNo = int.Parse( value[p++] );
            atk_pattern = int.Parse( value[p++] );
            atk = float.Parse( value[p++], CultureInfo.InvariantCulture );
            atk_w = float.Parse( value[p++], CultureInfo.InvariantCulture );
            turn_pattern = int.Parse( value[p++] );
            turn = int.Parse( value[p++] );
            turn_w = float.Parse( value[p++], CultureInfo.InvariantCulture );
            hit_w = float.Parse( value[p++], CultureInfo.InvariantCulture );

            // One attack type column feeds both options, so it must sit before the option blocks.
            int attackType = int.Parse( value[p++] );

            // Each option is built from its option number and the shared attack type, then gets
            // active, pattern, value and value weight from the next four columns.
            opt1 = new SkillOptionInfo( int.Parse( value[p++] ), attackType );
            opt1.active = int.Parse( value[p++] );
            opt1._pattern = int.Parse( value[p++] );
            opt1._val = float.Parse( value[p++], CultureInfo.InvariantCulture );
            opt1._val_w = float.Parse( value[p++], CultureInfo.InvariantCulture );

            opt2 = new SkillOptionInfo( int.Parse( value[p++] ), attackType );
            opt2.active = int.Parse( value[p++] );
            opt2._pattern = int.Parse( value[p++] );
            opt2._val = float.Parse( value[p++], CultureInfo.InvariantCulture );
            opt2._val_w = float.Parse( value[p++], CultureInfo.InvariantCulture );
        }
    }

    public int no { get { return skillNo; } }
}

public class SkillDetailSheet : DataBox< int, SkillDetailData >
{
    static SkillDetailSheet _this;

    private SkillDetailSheet() : base( "skill_detail.txt" )
    {
        _this = this;
    }
    public static SkillDetailSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SkillDetailSheet();
            }
            return _this;
        }
    }
}

//--------------------------------------------
public class SkillUpgradeData : IBaseData<int>
{
    int seq;
    public int gno;
    public int lv;
    public int rank;
    public int gold;
    public float rate;
    public string item_no;
    public int item_cnt;
    
    /// <summary>
    /// Eight columns: seq, group number, level, rank, gold, rate, item code and item count.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            seq = int.Parse( value[p++] );
            gno = int.Parse( value[p++] );
            lv = int.Parse( value[p++] );
            rank = int.Parse( value[p++] );
            gold = int.Parse( value[p++] );
            rate = float.Parse( value[p++], CultureInfo.InvariantCulture );
            item_no = value[p++];
            item_cnt = int.Parse( value[p++] );
        }
    }
    /// <summary>
    /// The key is seq, so rows stay unique in the base table while grouping uses the group number
    /// and level.
    /// </summary>
    public int no { get { return seq; } }
}

/// <summary>
/// The upgrade rows of one group, indexed by level.
/// </summary>
public class SkillUpgradeGroup
{
    public int gno;
    Dictionary<int, SkillUpgradeData> datas;

    public SkillUpgradeGroup( int gno )
    {
        this.gno = gno;
        datas = new Dictionary<int, SkillUpgradeData>();
    }

    public void Add( SkillUpgradeData data )
    {
        // Dictionary.Add throws ArgumentException when two rows of one group share a level.
        datas.Add( data.lv, data );
    }

    /// <summary>
    /// Returns null for a level the group has no row for.
    /// </summary>
    public SkillUpgradeData Get( int lv )
    {
        if ( !datas.ContainsKey( lv ) ) {
            return null;
        }
        return datas[ lv ];
    }
}

public class SkillUpgradeSheet : DataList< int, SkillUpgradeData >
{
    static SkillUpgradeSheet _this;
    Dictionary< int, SkillUpgradeGroup > groups;

    private SkillUpgradeSheet() : base( "skill_upgrade.txt" )
    {
        _this = this;
    }
    public static SkillUpgradeSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SkillUpgradeSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Every row is placed into its group by level. GetGroup creates a missing group on demand, so
    /// each group number in the data gets a group.
    /// </summary>
    public override void Init()
    {
        groups = new Dictionary<int, SkillUpgradeGroup>();
        List<SkillUpgradeData> datas = GetAllItems();
        for ( int i=0, max=datas.Count; i<max; i++ ) {
            SkillUpgradeData d = datas[i];
            GetGroup( d.gno ).Add( d );
        }
    }

    bool ContainsGroup( int no )
    {
        return groups.ContainsKey( no );
    }

    /// <summary>
    /// Never returns null: an unknown number gets a new empty group, which is stored and returned.
    /// This also happens for lookups made after Init.
    /// </summary>
    public SkillUpgradeGroup GetGroup( int no )
    {
        if ( !ContainsGroup(no) ) {
            return CreateGroup( no );
        }
        return groups[no];
    }

    /// <summary>
    /// Called only when the number is absent, because Add would throw for a duplicate key.
    /// </summary>
    SkillUpgradeGroup CreateGroup( int no )
    {
        groups.Add( no, new SkillUpgradeGroup( no ) );
        return groups[no];
    }
}
//------------------------------------
public class SoulPieceData : IBaseData<string>
{
    public int job;
    public int idx;
    string name;
    public int option_1;
    public int option_2;
    public int enhance_pattern;
    public int default_lv;
    public int max_lv;

    #region Data Overrides
    /// <summary>
    /// Eight columns: job, index, name, two option numbers, enhance pattern, default level and
    /// maximum level.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            job = int.Parse(value[p++]);
            idx = int.Parse(value[p++]);
            name = value[p++];
            option_1 = int.Parse(value[p++]);
            option_2 = int.Parse(value[p++]);
            enhance_pattern = int.Parse(value[p++]);
            default_lv = int.Parse(value[p++]);
            max_lv = int.Parse(value[p++]);
        }
    }
    /// <summary>
    /// The key is job and index joined by a dot; job 2 with index 5 gives "2.5".
    /// </summary>
    public string no { get { return string.Format("{0}.{1}", job, idx); } }
    
    public string displayName {
        // Looks up the localized name by building a string key from job and index, for example
        // "soulpiece_name_2_5", instead of using the parsed name column.
        get { return GameString.GetString(string.Format("soulpiece_name_{0}_{1}",job,idx)); }
    }
    public string displayDesc {
        get { return string.Empty; }
    }
    #endregion
}

public class SoulPieceSheet : DataBox<string, SoulPieceData>
{
    static SoulPieceSheet _this;
    /// <summary>
    /// Job to its soul pieces, ordered by index. It is filled by Init and is null until then.
    /// </summary>
    Dictionary<int, List<SoulPieceData>> groups;

    private SoulPieceSheet() : base("soulpiece_list.txt")
    {
        _this = this;
    }
    public static SoulPieceSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SoulPieceSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Groups the rows by job, then sorts each list by index ascending. A job whose rows come in as
    /// indices 3, 1, 2 ends up ordered 1, 2, 3.
    /// </summary>
    public override void Init()
    {
        groups = new Dictionary<int, List<SoulPieceData>>();

        List<SoulPieceData> list = GetAllItems();
        foreach ( SoulPieceData d in list )
        {
            if ( !groups.ContainsKey( d.job ) ) {
                groups.Add( d.job, new List<SoulPieceData>() );
            }
            groups[ d.job ].Add(d);
        }
        foreach ( List<SoulPieceData> l in groups.Values ) {
            l.Sort( ( a, b ) => {
                return a.idx.CompareTo(b.idx);
            });
        }
    }

    /// <summary>
    /// Returns the stored, sorted list itself, or null for a job with no pieces.
    /// </summary>
    public List<SoulPieceData> GetList( int job )
    {
        if ( groups.ContainsKey(job) ) {
            return groups[job];
        }
        return null;
    }

    /// <summary>
    /// Uses the same "job.idx" format as SoulPieceData.no. It resolves through the static sheet,
    /// which is the only instance the private constructor lets this class create.
    /// </summary>
    public SoulPieceData GetItem( int job, int idx )
    {
        string key = string.Format("{0}.{1}", job, idx);
        return sheet.GetItem(key);
    }
}

//-----------------------------------
public class SoulPieceEnhanceData : IBaseData<string>
{
    public int job;
    public int idx;
    public int lv;
    public int option1_value;
    public int option2_value;
    public int soulpiece;
    public int plv;
    /// <summary>
    /// Seven integer columns: job, index, level, two option values, soul piece count and the level
    /// the value named plv holds.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            job = int.Parse( value[p++] );
            idx = int.Parse( value[p++] );
            lv = int.Parse( value[p++] );
            option1_value = int.Parse( value[p++] );
            option2_value = int.Parse( value[p++] );
            soulpiece = int.Parse( value[p++] );
            plv = int.Parse( value[p++] );
        }
    }

    /// <summary>
    /// The key is job, index and level joined by dots; job 2, index 5, level 10 gives "2.5.10".
    /// </summary>
    public string no { get { return string.Format("{0}.{1}.{2}", job, idx, lv); } }
}

public class SoulPieceEnhanceSheet : DataBox<string, SoulPieceEnhanceData>
{
    static SoulPieceEnhanceSheet _this;
    /// <summary>
    /// "job.idx" to that piece's enhance rows in file order. It is created with the object, not in
    /// Init.
    /// </summary>
    Dictionary<string, List<SoulPieceEnhanceData>> dic = new Dictionary<string, List<SoulPieceEnhanceData>>();

    private SoulPieceEnhanceSheet() : base("soulpiece_enhance.txt")
    {
        _this = this;
    }
    public static SoulPieceEnhanceSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SoulPieceEnhanceSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Runs the base Init before reading rows, then appends each row to the list for its job and
    /// index. The lists keep file order and are not sorted by level.
    /// </summary>
    public override void Init()
    {
        base.Init();
        List<SoulPieceEnhanceData> list = GetAllItems();
        for ( int i=0, max=list.Count; i<max; i++ ) {
            string key = string.Format("{0}.{1}", list[i].job, list[i].idx);
            if ( !dic.ContainsKey( key ) ) {
                dic.Add(key, new List<SoulPieceEnhanceData>());
            }
            dic[ key ].Add(list[i]);
        }
    }

    /// <summary>
    /// The key format must match SoulPieceEnhanceData.no, for example "2.5.10".
    /// </summary>
    public SoulPieceEnhanceData GetItem( int job, int idx, int lv )
    {
        string key = string.Format("{0}.{1}.{2}", job, idx, lv);
        return sheet.GetItem( key );
    }
    /// <summary>
    /// Returns null when the piece has no enhance rows. Otherwise it returns the stored list
    /// itself.
    /// </summary>
    public List<SoulPieceEnhanceData> GetList( int job, int idx )
    {
        string key = string.Format("{0}.{1}", job, idx);
        if ( !dic.ContainsKey(key) ) {
            return null;
        }
        return dic[ key ];
    }
}

//--------------------------------------
public class SoulPieceEnhancePatternData : IBaseData<string>
{
    int pattern_no;
    public int lv;
    public string item_1;
    public int item_1_cnt;
    public string item_2;
    public int item_2_cnt;
    public int gold;

    /// <summary>
    /// Seven columns: pattern number, level, two item code and count pairs, and gold.
    /// </summary>
    public string[] items {
        set {
            int p = 0;
            pattern_no = int.Parse( value[p++] );
            lv = int.Parse( value[p++] );
            item_1 = value[p++];
            item_1_cnt = int.Parse( value[p++] );
            item_2 = value[p++];
            item_2_cnt = int.Parse( value[p++] );
            gold = int.Parse( value[p++] );
        }
    }

    /// <summary>
    /// The key is pattern and level joined by a dot, so each pattern has one row per level.
    /// </summary>
    public string no { get { return string.Format("{0}.{1}", pattern_no, lv); } }
}

public class SoulPieceEnhancePatternSheet : DataBox<string, SoulPieceEnhancePatternData>
{
    static SoulPieceEnhancePatternSheet _this;

    private SoulPieceEnhancePatternSheet() : base("soulpiece_enhance_pattern.txt")
    {
        _this = this;
    }
    public static SoulPieceEnhancePatternSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SoulPieceEnhancePatternSheet();
            }
            return _this;
        }
    }

    /// <summary>
    /// Pattern 4 at level 7 is looked up as "4.7", the same format as
    /// SoulPieceEnhancePatternData.no.
    /// </summary>
    public SoulPieceEnhancePatternData GetItem( int pattern, int lv )
    {
        return sheet.GetItem( string.Format("{0}.{1}", pattern, lv ) );
    }
}

//--------------------------------------------
public class SoundData : IBaseData<string>
{
    public string key;
    public int type;
    public int loop;       
    public string name;

    public string no { get { return key; } }

    /// <summary>
    /// Reads four fixed columns and trims surrounding whitespace, so stray spaces or line-end
    /// characters in a cell do not become part of the key or the name. Whitespace around a number
    /// does not reach int.Parse.
    /// </summary>
    public string[] items { set {
            key = value[0].Trim();
            type = int.Parse( value[1].Trim() );
            loop = int.Parse( value[2].Trim() );
            name = value[3].Trim();
        }
    }
}

public class SoundSheet : DataBox<string, SoundData>
{
    static SoundSheet _this;

    private SoundSheet() : base( "sound_info.txt" )
    {
        _this = this;
    }
    public static SoundSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new SoundSheet();
            }
            return _this;
        }
    }
}

//----------------------------------------
[Version("v4")]
public class SpecialDungeonData : IBaseData<string>
{
    /// <summary>
    /// Dungeon number. Together with difficulty it forms the key.
    /// </summary>
    public string dno;
    public string ano;
    public int difficulty;                  // 난이도
    public int map;                         // 맵
    public string normalItemRewardNo;       // 일반 아이템 보상 타입
    public string sound;
    public string pno;

    #region Data Overrides
    /// <summary>
    /// Seven columns: dungeon number, area value, difficulty, map, normal item reward number, sound
    /// and the value named pno.
    /// </summary>
    public string[] items
    {
        set {
            int p = 0;
            dno = value[p++];
            ano = value[p++];
            difficulty = int.Parse( value[p++] );
            map = int.Parse( value[p++] );
            normalItemRewardNo = value[p++];
            sound = value[p++];
            pno = value[p++];
        }
    }
    /// <summary>
    /// The key is the dungeon number and difficulty joined by an underscore, so one dungeon has one
    /// row per difficulty; "D1" at difficulty 2 gives "D1_2".
    /// </summary>
    public string no { get { return string.Format("{0}_{1}", dno, difficulty); } }
    #endregion
}
