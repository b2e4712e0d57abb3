/// <summary>
/// A colosseum opponent (or the user) as the matching and target-info replies describe them:
/// who, their score and record, and the party they fight with.
/// </summary>
[Version("v4")]
public class PvpUserData
{
    public string unum;
    public string name;
    public int score;
    public int total;
    public int win;
    public int lose;
    public int win_continue;
    public BattleParty party;

    public PvpUserData() { }
}
