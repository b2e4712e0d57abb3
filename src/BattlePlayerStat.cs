/*
 * Holds a battle unit's current hit points and barrier, and derives its combat stats from the base
 * values in stat scaled by the modifiers in changer. The constructor initializes stat before it
 * fills hp, and that order matters: the hp setter clamps against hpMax, which reads stat. Scaled
 * stats are truncated to int and kept at 1 or more. spd and agg come straight from the character
 * detail, and aggro mixes agg with position.
 */
using System;
using System.Linq;
using Galrarel;
using Security;
using UnityEngine;

[Version("v4")]
public class BattlePlayerStat
{
    private BattlePlayer player;

    private int _position;
    public int sum;
    public int actionPoint;
    public int deltaSpd;

    public BattleStat stat = new BattleStat();
    public BattleStatChanger changer = new BattleStatChanger();


    private SecInt m_hp = 0;
    private SecInt m_barrier = 0;


    public BattlePlayerStat(BattlePlayer player)
    {
        this.player = player;

        Init();
        InitHp();
    }

    private void Init()
    {
        stat.Init(player);
    }

    public void InitHp()
    {
        hp = player.unit.hp;
    }


    public int hp
    {
        get { return m_hp; }
        // The clamp uses hpMax at the moment of writing. A later drop in hpMax does not lower an
        // hp value already stored.
        set { m_hp = Mathf.Clamp(value, 0, hpMax); }
    }

    public int barrier
    {
        get { return m_barrier; }
        // Mathf.Max over these three values equals max(value, 0), so a negative barrier is stored
        // as 0.
        set { m_barrier = Mathf.Max(value, 0, value); }
    }

    public int hpMax
    {
        // Example: changer.maxHp 0.2 and stat.hpMax 1000 give (int)(1.2 * 1000) = 1200. A modifier
        // of -1 or lower gives 0 or less, which the clamp lifts to 1.
        get { return Mathf.Clamp((int)((1f + changer.maxHp) * stat.hpMax), 1, int.MaxValue); }
    }

    public int atk
    {
        get { return Mathf.Clamp((int)((1f + changer.atk) * stat.atk), 1, int.MaxValue); }
    }

    public int def
    {
        get { return Mathf.Clamp((int)((1f + changer.def) * stat.def), 1, int.MaxValue); }
    }

    public int eva
    {
        get { return Mathf.Clamp((int)((1f + changer.eva) * stat.eva), 1, int.MaxValue); }
    }

    public int hit
    {
        get { return Mathf.Clamp((int)((1f + changer.hit) * stat.hit), 1, int.MaxValue); }
    }

    public int cri
    {
        get { return Mathf.Clamp((int)((1f + changer.cri) * stat.cri), 1, int.MaxValue); }
    }

    public int spd
    {
        get { return player.unit.character.detail.spd; }
    }

    public int position
    {
        get { return _position; }
        set { _position = value; }
    }

    public int agg
    {
        get { return player.unit.character.detail.agg; }
    }

    public int aggro
    {
        // Not clamped. Example: position 2, agg 10 and changer.agg 0.5 give (int)(12 * 1.5) = 18.
        get { return (int)((position + agg) * (1f + changer.agg)); }
    }

    public float send_dmg
    {
        get { return (float)changer.send_dmg; }
    }

    public float recv_dmg
    {
        get { return (float)changer.recv_dmg; }
    }
}
