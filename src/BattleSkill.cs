using System;
using System.Collections.Generic;
using UnityEngine;
using Galrarel;

/// <summary>
/// A skill in a fighter's hands. A use sets its target (and the targets its range covers), works
/// out every hit beforehand (attackInfo[target][combo step][repeat]), then lands the hits one by
/// one as the user's attack clip reaches them: a thrown object carries each hit to its target,
/// otherwise the hit lands at once. After a use the skill waits detail.turn turns. The kind of
/// the skill says which of the battle's handlers a hit goes to.
/// </summary>
public class BattleSkill
{
    public BattlePlayer player;
    public readonly Skill skill;
    public OptionInfo opt1;
    public OptionInfo opt2;
    public int turn;
    public int combo;
    public bool endSkill;
    public BattlePlayer target;
    protected List<BattlePlayer> targets = new List<BattlePlayer>();
    public List<List<SkillAttackInfo>[]> attackInfo = new List<List<SkillAttackInfo>[]>();

    public BattleSkill(BattlePlayer player, Skill skill)
    {
        this.player = player;
        this.skill = skill;
        opt1 = LevelOption(detail == null ? null : detail.opt1);
        opt2 = LevelOption(detail == null ? null : detail.opt2);
        turn = detail == null ? 0 : detail.turn;
    }

    public BattleSkill(BattlePlayer player, CharacterSkill skill)
        : this(player, new Skill(skill.no, skill.level))
    {
    }

    /// <summary>
    /// The option with its value at the skill's level.
    /// </summary>
    OptionInfo LevelOption(SkillOptionInfo o)
    {
        if (o == null)
        {
            return new OptionInfo(0);
        }
        OptionInfo ret = new OptionInfo(o.no, o.turn, Pattern.Compute(o._pattern, skill.level, o._val_w, o._val, 1));
        ret.active = o.active;
        return ret;
    }

    /// <summary>
    /// The class written for the skill's number (Skill_ and the number), else the one for its kind.
    /// </summary>
    public static BattleSkill GetSkill(BattlePlayer player, CharacterSkill cs)
    {
        if (cs == null || cs.data == null)
        {
            return null;
        }
        Skill s = new Skill(cs.no, cs.level);
        Type t = Type.GetType("Skill_" + cs.no);
        if (t != null && typeof(BattleSkill).IsAssignableFrom(t))
        {
            if (t.GetConstructor(new Type[] { typeof(BattlePlayer), typeof(Skill) }) != null)
            {
                return (BattleSkill)Activator.CreateInstance(t, player, s);
            }
            return (BattleSkill)Activator.CreateInstance(t, player, cs);
        }
        switch (cs.data.kind)
        {
            case SkillKind.attack: return new AttackSkill(player, s);
            case SkillKind.heal: return new HealSkill(player, s);
            case SkillKind.rebirth: return new RebirthSkill(player, s);
            case SkillKind.debuff: return new DebuffSkill(player, s);
            default: return new BattleSkill(player, s);
        }
    }

    public SkillData info
    {
        get { return skill.data; }
    }

    public SkillDetailData detail
    {
        get { return skill.detail; }
    }

    public Element ele
    {
        get { return info.element; }
    }

    public int total_combo
    {
        get { return info.combo; }
    }

    public float max_range
    {
        get { return info.maxDist; }
    }

    public bool isLastCombo
    {
        get { return combo >= info.combo; }
    }

    public bool isReady
    {
        get { return turn <= 0; }
    }

    public virtual int damaged_effect
    {
        get { return info.damagedEffectNo; }
    }

    public virtual bool isThrowAttack
    {
        get { return info.attackType == AttackType.throwobject; }
    }

    public virtual string GetThrowobject(int combo)
    {
        return info.throwOb;
    }

    /// <summary>
    /// Hits in a combo step.
    /// </summary>
    public virtual int GetRepeat(int combo)
    {
        return info.repeat;
    }

    public virtual void StartSpecialSkill() { }
    public virtual void OnSpecialSkill(float time) { }
    public virtual void EndSpecialSkill() { }

    /// <summary>
    /// The target and every fighter the skill's range takes along with it: one, its neighbours
    /// on the line, or its whole side. A skill on oneself takes only the user. A rebirth looks
    /// among the fallen.
    /// </summary>
    public void SetTarget(BattlePlayer target)
    {
        this.target = target;
        targets.Clear();
        if (target == null)
        {
            return;
        }
        if (info.target == SkillTarget.self)
        {
            targets.Add(player);
            return;
        }
        IEnumerable<BattlePlayer> side = info.kind == SkillKind.rebirth ? target.team.deadPlayers : target.team.livingPlayers;
        foreach (BattlePlayer p in side)
        {
            bool take;
            switch (info.range)
            {
                case SkillRange.all: take = true; break;
                case SkillRange.line: take = Mathf.Abs(p.waitPos.x - target.waitPos.x) <= 2.5f; break;
                default: take = p == target; break;
            }
            if (take)
            {
                targets.Add(p);
            }
        }
        if (!targets.Contains(target))
        {
            targets.Insert(0, target);
        }
    }

    /// <summary>
    /// A target that fell before the blow turns the user to another of the covered fighters.
    /// </summary>
    public void TargetFix()
    {
        if (target == null || !target.isDead || info.kind == SkillKind.rebirth)
        {
            return;
        }
        foreach (BattlePlayer p in targets)
        {
            if (!p.isDead)
            {
                target = p;
                return;
            }
        }
    }

    public void SetSkillAttackInfo()
    {
        attackInfo = GetSkillAttackInfo();
    }

    /// <summary>
    /// One array per target, indexed by combo step 1..info.combo (slot 0 stays null); the options
    /// ride on the last hit of the last step.
    /// </summary>
    public virtual List<List<SkillAttackInfo>[]> GetSkillAttackInfo()
    {
        var ret = new List<List<SkillAttackInfo>[]>();
        for (int t = 0; t < targets.Count; t++)
        {
            ret.Add(new List<SkillAttackInfo>[info.combo + 1]);
            for (int c = 1; c <= info.combo; c++)
            {
                var d = ret[t][c] = new List<SkillAttackInfo>();
                int repeat = GetRepeat(c);
                for (int i = 0; i < repeat; i++)
                {
                    bool last = c == info.combo && i == repeat - 1;
                    d.Add(MakeAttack(targets[t], repeat, last));
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// A hit with no amount: the skill works through its options.
    /// </summary>
    protected virtual SkillAttackInfo MakeAttack(BattlePlayer target, int repeat, bool last)
    {
        SkillDamage type = info.kind == SkillKind.debuff ? SkillDamage.attacked : SkillDamage.getbuff;
        return new SkillAttackInfo(this, player, target, 0, 0, false, last, type);
    }

    /// <summary>
    /// The hit of the attack clip numbered repeatIndex in the current combo step.
    /// </summary>
    public virtual void OnSkill(int repeatIndex = 0)
    {
        if (isThrowAttack)
        {
            Throw(repeatIndex);
            return;
        }
        OnAttack(repeatIndex, combo);
    }

    /// <summary>
    /// Lands the hit on every target (fallen ones are passed over, except by a rebirth); the last
    /// hit of the step ends the skill's part in the clip.
    /// </summary>
    public void OnAttack(int repeatIndex, int combo)
    {
        foreach (List<SkillAttackInfo>[] perTarget in attackInfo)
        {
            if (combo >= perTarget.Length || perTarget[combo] == null || repeatIndex >= perTarget[combo].Count)
            {
                continue;
            }
            SkillAttackInfo hit = perTarget[combo][repeatIndex];
            if (hit.target.isDead && info.kind != SkillKind.rebirth)
            {
                continue;
            }
            Land(hit);
        }
        if (repeatIndex >= GetRepeat(combo) - 1)
        {
            endSkill = true;
        }
    }

    public void Land(SkillAttackInfo hit)
    {
        BattleManager battle = BattleManager.me;
        switch (info.kind)
        {
            case SkillKind.heal: battle.OnHealSkill(hit); break;
            case SkillKind.debuff:
                if (hit.damage > 0 || hit.miss) battle.OnAttack(hit);
                else battle.OnDebufSkill(hit);
                break;
            case SkillKind.attack: battle.OnAttack(hit); break;
            default: battle.OnBuffSkill(hit); break;
        }
    }

    /// <summary>
    /// Each target gets its own thrown object, which lands the hit when it arrives. Without the
    /// object's table row the hit lands at once.
    /// </summary>
    void Throw(int repeatIndex)
    {
        string name = GetThrowobject(combo);
        ThrowobjectData data = ThrowobjectSheet.sheet.GetItem(name);
        if (data == null)
        {
            OnAttack(repeatIndex, combo);
            return;
        }
        foreach (List<SkillAttackInfo>[] perTarget in attackInfo)
        {
            if (combo >= perTarget.Length || perTarget[combo] == null || repeatIndex >= perTarget[combo].Count)
            {
                continue;
            }
            SkillAttackInfo hit = perTarget[combo][repeatIndex];
            Action<GameObject> launch = go =>
            {
                if (go == null)
                {
                    go = new GameObject(name);
                }
                ThrowObject t = go.GetComponent<ThrowObject>();
                if (t == null)
                {
                    t = go.AddComponent<ThrowObject>();
                }
                t.Init(hit, data);
            };
            if (AssetBundleManager.isDone)
            {
                ModelPool.GetThrowObject(name, launch);
            }
            else
            {
                launch(null);
            }
        }
    }
}
