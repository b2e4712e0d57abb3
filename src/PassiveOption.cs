/// <summary>
/// Base for passive options: it sets passive on construction and gives every subclass an OnTurnEnd
/// that does nothing.
/// </summary>
public class PassiveOption : BattleOption
{
    public PassiveOption()
    {
        passive = true;
    }

    public override void OnTurnEnd()
    {
    }
}
