using Galrarel;

/// <summary>
/// One monster of a fixed group, as in RandomMonGroupData but with its own level and place in
/// the formation instead of a level range and a rate.
/// </summary>
public class FixMonGroupData : IBaseData<string>
{
    int seq;
    string groupNo;
    public string monNo;
    public int lv;
    public int position;
    public int skill_01_lv;
    public int skill_02_lv;
    public int skill_03_lv;
    public int skill_04_lv;
    public int skill_05_lv;
    public int bossSkill_lv;
    public int turn;

    public string[] items {
        set {
            int p = 0;
            seq = int.Parse( value[p++] );
            groupNo = value[p++];
            monNo = value[p++];
            lv = int.Parse( value[p++] );
            position = int.Parse( value[p++] );
            skill_01_lv = int.Parse( value[p++] );
            skill_02_lv = int.Parse( value[p++] );
            skill_03_lv = int.Parse( value[p++] );
            skill_04_lv = int.Parse( value[p++] );
            skill_05_lv = int.Parse( value[p++] );
            bossSkill_lv = int.Parse( value[p++] );
            turn = int.Parse( value[p++] );
        }
    }
    public string no { get { return groupNo; } }
}
