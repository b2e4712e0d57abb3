/// <summary>
/// On add, raises the holder's _seal_skill counter by one.
/// </summary>
public class Penalty_40009 : PassiveOption
{
    public Penalty_40009()
    {
    }

    public override void OnAdd()
    {
        base.OnAdd();
        this.player._seal_skill++;
    }

    public override string ToString()
    {
        return "스킬 공격 불가";
    }
}
