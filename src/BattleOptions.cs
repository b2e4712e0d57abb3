using System.Collections.Generic;

/// <summary>
/// The options on one fighter (BattlePlayer.battleOption): each battle event is handed to every
/// option, and the damage, dodge and resistance shares are summed over them. Options marked
/// removed leave at Clean, which runs their OnRemove.
/// </summary>
public class BattleOptions
{
    readonly List<BattleOption> options = new List<BattleOption>();

    public void Add(BattleOption option)
    {
        options.Add(option);
        option.OnAdd();
    }

    /// <summary>
    /// Removes every option of the number at once.
    /// </summary>
    public void RemoveOption(int no)
    {
        foreach (BattleOption o in options)
        {
            if (o.no == no)
            {
                o.removed = true;
            }
        }
        Clean();
    }

    public void Clean()
    {
        for (int i = options.Count - 1; i >= 0; i--)
        {
            BattleOption o = options[i];
            if (o.removed)
            {
                options.RemoveAt(i);
                o.OnRemove();
            }
        }
    }

    /// <summary>
    /// The hooks run on a copy, so an option added or removed by another's hook does not break
    /// the walk.
    /// </summary>
    List<BattleOption> live
    {
        get { return new List<BattleOption>(options); }
    }

    public void OnStart() { foreach (BattleOption o in live) o.OnStart(); }
    public void OnTurnEnd() { foreach (BattleOption o in live) o.OnTurnEnd(); }
    public void OnAction() { foreach (BattleOption o in live) o.OnAction(); }
    public void OnAttack(BattlePlayer target, int dmg) { foreach (BattleOption o in live) o.OnAttack(target, dmg); }
    public void OnAttacked(BattlePlayer from, int dmg) { foreach (BattleOption o in live) o.OnAttacked(from, dmg); }
    public void OnKill(BattlePlayer dead) { foreach (BattleOption o in live) o.OnDie(dead); }
    public void OnMiss() { foreach (BattleOption o in live) o.OnMiss(); }
    public void OnAvoid() { foreach (BattleOption o in live) o.OnAvoid(); }
    public void OnCritical() { foreach (BattleOption o in live) o.OnCritical(); }

    public float GetSendDmg(BattlePlayer to, BattleSkill skill)
    {
        float sum = 0f;
        foreach (BattleOption o in options) sum += o.GetSendDmg(to, skill);
        return sum;
    }

    public float GetRecvDmg(BattlePlayer from, BattleSkill skill)
    {
        float sum = 0f;
        foreach (BattleOption o in options) sum += o.GetRecvDmg(from, skill);
        return sum;
    }

    public float GetAvoid(BattleSkill skill)
    {
        float sum = 0f;
        foreach (BattleOption o in options) sum += o.GetAvoid(skill);
        return sum;
    }

    public float GetEva(BattleSkill skill)
    {
        float sum = 0f;
        foreach (BattleOption o in options) sum += o.GetEva(skill);
        return sum;
    }

    /// <summary>
    /// The share the options add to the holder's atk for the skill: the atk changer's.
    /// </summary>
    public float GetAtk(BattleSkill skill)
    {
        return skill.player.stat.changer.atk;
    }
}
