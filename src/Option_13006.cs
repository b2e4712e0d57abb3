/// <summary>
/// A one-shot effect: it flags itself as removed, then asks the holder's battleOption to remove the
/// option whose number is val cast to int.
/// </summary>
public class Option_13006 : BattleOption
{
    public Option_13006()
    {
    }

    public override void OnAdd()
    {
        base.OnAdd();
        base.removed = true;
        player.battleOption.RemoveOption((int)this.val);
    }

    public override string ToString()
    {
        return "고마워~";
    }
}
