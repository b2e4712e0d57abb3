/// <summary>
/// On add, raises the holder's _seal_guard counter by one.
/// </summary>
public class Penalty_40007 : PassiveOption
{
    public Penalty_40007()
    {
    }

    public override void OnAdd()
    {
        base.OnAdd();
        this.player._seal_guard++;
    }

    public override string ToString()
    {
        return "방어 불가";
    }
}
