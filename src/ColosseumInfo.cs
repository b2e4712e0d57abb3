/// <summary>
/// The user's colosseum standing: the class (its sheet row), entries left, the battle record and
/// the ranking place (rank -1, score 0 and total 1 while unranked).
/// </summary>
[Version("v4")]
public class ColosseumInfo
{
    public ColosseumData data;
    public int remainEnterCount;
    public int win;
    public int total;
    public int winContinue;
    public int rank;
    public int score;
    public int totalCount;

    public ColosseumInfo() { }
}
