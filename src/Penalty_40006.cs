/// <summary>
/// On add, raises the holder's _seal_item counter by one.
/// </summary>
public class Penalty_40006 : PassiveOption
{
    public Penalty_40006()
    {
    }

    public override void OnAdd()
    {
        base.OnAdd();
        this.player._seal_item++;
    }

    public override string ToString()
    {
        return "아이템 사용 불가";
    }
}
