/// <summary>
/// On add, raises the holder's _seal_attack counter by one.
/// </summary>
public class Penalty_40008 : PassiveOption
{
    public Penalty_40008()
    {
    }

    public override void OnAdd()
    {
        base.OnAdd();
        this.player._seal_attack++;
    }

    public override string ToString()
    {
        return "일반 공격 불가";
    }
}
