using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns by speed: at each turn every fighter in the battle gets one action, the fastest first
/// (speed is the unit's spd raised by the spd changer; ties keep the order they joined in, or a
/// random one), and each skill's wait runs one turn down. A fighter that falls leaves the order;
/// one that rises joins it again.
/// </summary>
public class NormalTurnManager : IBattleTurnManager
{
    readonly BattleManager battle;
    readonly List<BattlePlayer> players = new List<BattlePlayer>();
    readonly List<BattlePlayer> queue = new List<BattlePlayer>();
    readonly List<string> logs = new List<string>();
    int turn;

    public NormalTurnManager(BattleManager battle)
    {
        this.battle = battle;
    }

    public int currentTurn
    {
        get { return turn; }
    }

    public void AddPlayer(BattlePlayer player)
    {
        if (!players.Contains(player))
        {
            players.Add(player);
        }
    }

    public void AddPlayers(List<BattlePlayer> list)
    {
        foreach (BattlePlayer p in list)
        {
            AddPlayer(p);
        }
    }

    public void RemovePlayer(BattlePlayer player)
    {
        players.Remove(player);
        queue.Remove(player);
    }

    /// <summary>
    /// Back to before the first turn.
    /// </summary>
    public void Reset()
    {
        turn = 0;
        queue.Clear();
    }

    /// <summary>
    /// Empties the action order and forgets the fighters that have left the field.
    /// </summary>
    public void Clear()
    {
        queue.Clear();
        players.RemoveAll(p => p == null || p.isDead);
    }

    /// <summary>
    /// Starts the next turn: the skills' waits run down and the order is made. Returns the turn's number.
    /// </summary>
    public int InitTurn()
    {
        turn++;
        foreach (BattlePlayer p in players)
        {
            foreach (BattleSkill s in p.skills)
            {
                if (s != null && s.turn > 0)
                {
                    s.turn--;
                }
            }
        }
        InitActionQueue();
        AddLog(string.Format("turn {0}: {1} to act", turn, queue.Count));
        return turn;
    }

    public void InitActionQueue(bool random = false)
    {
        queue.Clear();
        var order = new List<BattlePlayer>(players);
        if (random)
        {
            for (int i = order.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                BattlePlayer tmp = order[i];
                order[i] = order[j];
                order[j] = tmp;
            }
        }
        foreach (BattlePlayer p in order)
        {
            AddActionQueue(p);
        }
    }

    static float Speed(BattlePlayer p)
    {
        return p.stat.spd * (1f + p.stat.changer.spd);
    }

    /// <summary>
    /// Puts the fighter in the order behind every fighter at least as fast.
    /// </summary>
    public void AddActionQueue(BattlePlayer player)
    {
        if (player == null || player.isDead || queue.Contains(player))
        {
            return;
        }
        int i = 0;
        while (i < queue.Count && Speed(queue[i]) >= Speed(player))
        {
            i++;
        }
        queue.Insert(i, player);
    }

    /// <summary>
    /// Orders the waiting fighters again, for speeds changed during the turn.
    /// </summary>
    public void DoActionQueue()
    {
        var waiting = new List<BattlePlayer>(queue);
        queue.Clear();
        foreach (BattlePlayer p in waiting)
        {
            AddActionQueue(p);
        }
    }

    public void ResetActionQueue()
    {
        queue.Clear();
    }

    /// <summary>
    /// The fighter whose action was just taken gets it back, first in the order.
    /// </summary>
    public void ReturnActionPoint()
    {
        BattlePlayer p = battle.turnPlayer;
        if (p != null && !p.isDead && !queue.Contains(p))
        {
            queue.Insert(0, p);
        }
    }

    public bool IsEmpty()
    {
        return !Peek();
    }

    /// <summary>
    /// The fighter first in the order (fighters gone from the field are dropped); null when the
    /// turn is over.
    /// </summary>
    public BattlePlayer GetTurnPlayer()
    {
        queue.RemoveAll(p => p == null);
        return queue.Count > 0 ? queue[0] : null;
    }

    public bool Peek()
    {
        return GetTurnPlayer() != null;
    }

    public void Dequeue()
    {
        if (queue.Count > 0)
        {
            queue.RemoveAt(0);
        }
    }

    public void RemoveActionItem(BattlePlayer player)
    {
        queue.Remove(player);
    }

    public void DebugLog()
    {
        foreach (string log in logs)
        {
            Debug.Log(log);
        }
    }

    public void AddLog(string log)
    {
        logs.Add(log);
    }
}
