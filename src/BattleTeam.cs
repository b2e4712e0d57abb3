using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One side on the field: its users' fighters, split into the living and the fallen, the other
/// side, and which of its fighters acts now. The side is wiped when none is living; it has more
/// to come while a user still holds a party.
/// </summary>
public class BattleTeam
{
    public bool isAlly;
    public BattleAi battleAi;
    public BattleTeam enemy;
    public BattlePlayer fighter;
    public List<BattlePlayer> players = new List<BattlePlayer>();
    public List<BattlePlayer> livingPlayers = new List<BattlePlayer>();
    public List<BattlePlayer> deadPlayers = new List<BattlePlayer>();
    readonly List<BattleUser> users = new List<BattleUser>();

    public BattleTeam()
    {
        battleAi = ReefPrefs.battleAi;
    }

    public IEnumerator InitTeam(List<BattleUser> users)
    {
        this.users.Clear();
        this.users.AddRange(users);
        foreach (BattleUser u in users)
        {
            u.team = this;
        }
        yield return SetTeamPlayer(false);
    }

    public void SetEnemy(BattleTeam enemy)
    {
        this.enemy = enemy;
    }

    /// <summary>
    /// Makes the fighters of the users' current parties, anew. For a new wave they wait, hidden,
    /// until the battle brings them in.
    /// </summary>
    public IEnumerator SetTeamPlayer(bool wave)
    {
        players.Clear();
        livingPlayers.Clear();
        deadPlayers.Clear();
        fighter = null;
        foreach (BattleUser u in users)
        {
            yield return u.InitPlayers();
            foreach (BattlePlayer p in u.players)
            {
                players.Add(p);
                if (p.isDead)
                {
                    deadPlayers.Add(p);
                }
                else
                {
                    livingPlayers.Add(p);
                }
                if (wave)
                {
                    p.state = BattlePlayerState.WaitingWaveChange;
                    p.SetActive(false);
                }
            }
        }
    }

    public bool isAllDead
    {
        get { return livingPlayers.Count == 0; }
    }

    public bool remainParty
    {
        get
        {
            foreach (BattleUser u in users)
            {
                if (u.nextParties.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool isAttackingPlayer
    {
        get
        {
            foreach (BattlePlayer p in livingPlayers)
            {
                if (p.isAttacking)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public BattlePlayer leader
    {
        get { return players.Count > 0 ? players[0] : null; }
    }

    /// <summary>
    /// The fighter with a boss skill, if any.
    /// </summary>
    public BattlePlayer GetBoss()
    {
        foreach (BattlePlayer p in players)
        {
            if (p.data.bossSkill != 0)
            {
                return p;
            }
        }
        return null;
    }

    public void AddDeadPlayer(BattlePlayer p)
    {
        livingPlayers.Remove(p);
        if (!deadPlayers.Contains(p))
        {
            deadPlayers.Add(p);
        }
    }

    public void AddLivingPlayer(BattlePlayer p)
    {
        deadPlayers.Remove(p);
        if (!livingPlayers.Contains(p))
        {
            livingPlayers.Add(p);
        }
    }

    public void Hide()
    {
        foreach (BattlePlayer p in livingPlayers)
        {
            p.SetActive(false);
        }
    }

    public void Show()
    {
        foreach (BattlePlayer p in livingPlayers)
        {
            p.SetActive(true);
        }
    }

    /// <summary>
    /// Every fallen fighter rises with the share of its hp max given.
    /// </summary>
    public void ReviveAllPlayer(float rate)
    {
        foreach (BattlePlayer p in deadPlayers.ToArray())
        {
            p.Rebirth(UnityEngine.Mathf.Max(1, (int)(p.stat.hpMax * rate)), true);
        }
    }
}
