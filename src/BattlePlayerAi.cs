using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks a fighter's action when the AI commands it. Low on hp with a guard left (and guarding
/// not sealed), it guards. Otherwise it takes the ready skill furthest down its list that it may
/// use and that has something to work on: a heal only with a hurt friend, a rebirth only with a
/// fallen one; sealed skills and a sealed plain attack are passed over. The target: a rebirth
/// takes a fallen friend, a heal the most hurt friend, other skills on friends a random one;
/// against the other side the pick is random, weighted by aggro, among those that are not
/// hidden. A confused fighter strikes anyone standing.
/// </summary>
public class BattlePlayerAi
{
    readonly BattlePlayer player;

    public BattleSkill skill;
    public BattlePocketItem item;
    public BattlePlayer target;

    public BattlePlayerAi(BattlePlayer player)
    {
        this.player = player;
    }

    public bool SelectSkill()
    {
        skill = null;
        if (player.hp * 10 < player.stat.hpMax * 3 && player.guardCnt > 0 && player._seal_guard == 0)
        {
            player.guard = true;
            return false;
        }
        for (int i = player.skills.Count - 1; i >= 0; i--)
        {
            BattleSkill s = player.skills[i];
            if (s == null || !s.isReady)
            {
                continue;
            }
            bool plain = s.info.actionType == SkillAction.attack;
            if ((plain && player._seal_attack > 0) || (!plain && player._seal_skill > 0))
            {
                continue;
            }
            if (Candidates(s).Count > 0)
            {
                skill = s;
                return true;
            }
        }
        return false;
    }

    public bool SelectTarget()
    {
        target = null;
        if (skill == null)
        {
            return false;
        }
        BattlePlayer chosen = BattleManager.me.turnTarget;
        List<BattlePlayer> list = Candidates(skill);
        if (chosen != null && list.Contains(chosen))
        {
            target = chosen;
            return true;
        }
        if (list.Count == 0)
        {
            return false;
        }
        if (skill.info.kind == SkillKind.heal)
        {
            target = list[0];
            foreach (BattlePlayer p in list)
            {
                if ((float)p.hp / p.stat.hpMax < (float)target.hp / target.stat.hpMax)
                {
                    target = p;
                }
            }
        }
        else if (list[0].isAlly == player.isAlly && player._chaos == 0)
        {
            target = list[Random.Range(0, list.Count)];
        }
        else
        {
            target = ByAggro(list);
        }
        return true;
    }

    /// <summary>
    /// The fighters the skill could be aimed at now.
    /// </summary>
    List<BattlePlayer> Candidates(BattleSkill s)
    {
        var list = new List<BattlePlayer>();
        BattleTeam own = player.team;
        switch (s.info.target)
        {
            case SkillTarget.self:
                list.Add(player);
                break;
            case SkillTarget.ally:
                if (s.info.kind == SkillKind.rebirth)
                {
                    list.AddRange(own.deadPlayers);
                    break;
                }
                foreach (BattlePlayer p in own.livingPlayers)
                {
                    if (s.info.kind != SkillKind.heal || p.hp < p.stat.hpMax)
                    {
                        list.Add(p);
                    }
                }
                break;
            default:
                if (player._chaos > 0)
                {
                    list.AddRange(own.livingPlayers);
                    list.Remove(player);
                }
                foreach (BattlePlayer p in own.enemy.livingPlayers)
                {
                    if (p._super == 0)
                    {
                        list.Add(p);
                    }
                }
                if (list.Count == 0)
                {
                    list.AddRange(own.enemy.livingPlayers);
                }
                break;
        }
        if (s.info.kind != SkillKind.rebirth)
        {
            list.RemoveAll(p => p.isDead);
        }
        return list;
    }

    BattlePlayer ByAggro(List<BattlePlayer> list)
    {
        int total = 0;
        foreach (BattlePlayer p in list)
        {
            total += Mathf.Max(1, p.stat.aggro);
        }
        int roll = Random.Range(0, total);
        foreach (BattlePlayer p in list)
        {
            roll -= Mathf.Max(1, p.stat.aggro);
            if (roll < 0)
            {
                return p;
            }
        }
        return list[list.Count - 1];
    }
}
