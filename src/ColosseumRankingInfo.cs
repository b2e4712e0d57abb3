/// <summary>
/// One line of the colosseum ranking: rank, player, score and icon.
/// </summary>
[Version("v4")]
public class ColosseumRankingInfo
{
    public int rank;
    public string u_num;
    public string name;
    public int score;
    public int icon;

    public ColosseumRankingInfo() { }
}
