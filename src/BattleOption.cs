using System;

/// <summary>
/// One effect on a fighter (a buff, a debuff, a rune's or an ability's passive, a penalty), made
/// from its number: 1xxxx Option_, 2xxxx Ability_, 3xxxx Rune_, 4xxxx Penalty_. It lasts turn
/// turns (counted down at each turn end; -1 for the whole battle) and is dropped once removed is
/// set. Each hook does nothing here; the subclasses override the ones they need.
/// </summary>
public class BattleOption
{
    public BattlePlayer player;
    public int no;
    public float val;
    public int turn = -1;
    public bool passive;
    public bool removed;

    public BattleManager battle
    {
        get { return BattleManager.me; }
    }

    /// <summary>
    /// The option class for the number, or null when the game has none.
    /// </summary>
    public static BattleOption Create(int no)
    {
        string prefix;
        switch (no / 10000)
        {
            case 1: prefix = "Option_"; break;
            case 2: prefix = "Ability_"; break;
            case 3: prefix = "Rune_"; break;
            case 4: prefix = "Penalty_"; break;
            default: return null;
        }
        Type t = Type.GetType(prefix + no);
        if (t == null || !typeof(BattleOption).IsAssignableFrom(t))
        {
            return null;
        }
        BattleOption o = (BattleOption)Activator.CreateInstance(t);
        o.no = no;
        return o;
    }

    public virtual void OnAdd() { }
    public virtual void OnRemove() { }
    public virtual void OnStart() { }
    public virtual void OnAction() { }

    /// <summary>
    /// One turn less; the option is removed when its last turn ends.
    /// </summary>
    public virtual void OnTurnEnd()
    {
        if (turn > 0)
        {
            turn--;
            if (turn == 0)
            {
                removed = true;
            }
        }
    }

    public virtual void OnAttack(BattlePlayer target, int dmg) { }
    public virtual void OnAttacked(BattlePlayer from, int dmg) { }
    public virtual void OnCritical() { }
    public virtual void OnAvoid() { }
    public virtual void OnMiss() { }
    public virtual void OnDie(BattlePlayer player) { }

    /// <summary>
    /// Share added to the damage the holder deals to a target with the skill.
    /// </summary>
    public virtual float GetSendDmg(BattlePlayer to, BattleSkill skill) { return 0f; }

    /// <summary>
    /// Share added to the damage the holder takes from an attacker's skill.
    /// </summary>
    public virtual float GetRecvDmg(BattlePlayer from, BattleSkill skill) { return 0f; }

    /// <summary>
    /// Chance added to the holder's dodging the skill.
    /// </summary>
    public virtual float GetAvoid(BattleSkill skill) { return 0f; }

    /// <summary>
    /// Chance that the skill's options do not take hold on the holder.
    /// </summary>
    public virtual float GetEva(BattleSkill skill) { return 0f; }
}
