using System.Collections.Generic;
using UnityEngine;
using Galrarel;

/// <summary>
/// One fighter on the battlefield: a hero or a monster (unit) standing at its wait position, with
/// its stats, skills and options, and its own state machine (src/BattlePlayerStates.cs). There are
/// no animation events here, so the fighter lands the hits of its attack clip itself, spread over
/// the clip as the animator's normalized time passes them.
/// </summary>
public class BattlePlayer : FSMManager<BattlePlayerState>
{
    public Animator animator;
    public Transform body;
    public Transform[] effectPoint;
    public BattleDynamicUI dynamicUi;
    public IFaceManager face;
    public float bodySize = 0.5f;

    public FieldCharacter unit;
    public BattleUser user;
    public BattleTeam team;
    public BattlePlayerStat stat;
    public BattleOptions battleOption = new BattleOptions();
    public BattlePlayerAi ai;
    public List<BattleSkill> skills = new List<BattleSkill>();
    public BattleSkill currentSkill;
    public BattlePlayer enemy;
    public bool isAlly;
    public bool guard;
    public int guardCnt;
    public bool item;
    public bool isContinue;
    public Vector3 waitPos;

    // Counters of the lasting effects on the fighter; each option adds and takes back its own one.
    public int _stun;
    public int _super;
    public int _curse;
    public int _chaos;
    public int _seal_skill;
    public int _seal_item;
    public int _seal_guard;
    public int _seal_attack;

    readonly List<GameObject> effects = new List<GameObject>();
    readonly List<GameObject> attackEffects = new List<GameObject>();
    Transform m_cachedTransform;
    int hitsLanded;

    protected override void InitializeState()
    {
        AddState(new BattlePlayerNone(this));
        AddState(new BattlePlayerInit(this));
        AddState(new BattlePlayerIntro(this));
        AddState(new BattlePlayerBoss(this));
        AddState(new BattlePlayerIdle(this));
        AddState(new BattlePlayerAttackIntro(this));
        AddState(new BattlePlayerNoIntro(this));
        AddState(new BattlePlayerCommonIntro(this));
        AddState(new BattlePlayerIllustIntro(this));
        AddState(new BattlePlayerSpecialIntro(this));
        AddState(new BattlePlayerRun(this));
        AddState(new BattlePlayerAttack(this));
        AddState(new BattlePlayerAttackSingle(this));
        AddState(new BattlePlayerAttackCombo(this));
        AddState(new BattlePlayerAttackSkill(this));
        AddState(new BattlePlayerAttackMagic(this));
        AddState(new BattlePlayerAttackSpecial(this));
        AddState(new BattlePlayerAttackBoss(this));
        AddState(new BattlePlayerAttackOut(this));
        AddState(new BattlePlayerGuard(this));
        AddState(new BattlePlayerAvoid(this));
        AddState(new BattlePlayerDamage(this));
        AddState(new BattlePlayerDeath(this));
        AddState(new BattlePlayerOut(this));
        AddState(new BattlePlayerRebirth(this));
        AddState(new BattlePlayerWin(this));
        AddState(new BattlePlayerLose(this));
        AddState(new BattlePlayerItem(this));
        AddState(new BattlePlayerWaitingNextWave(this));
        AddState(new BattlePlayerWaveChange(this));
        state = BattlePlayerState.None;
    }

    void Awake()
    {
        InitializeState();
    }

    /// <summary>
    /// Sets the fighter up for its unit: the model (when the bundles are there; else a blank
    /// body), its effect points, stats, skills (the open ones, and a monster's boss skill), AI and
    /// the text over its head.
    /// </summary>
    public void Init(FieldCharacter unit, BattleUser user, BattleTeam team, Vector3 waitPos, int slot)
    {
        this.unit = unit;
        this.user = user;
        this.team = team;
        this.isAlly = team.isAlly;
        this.waitPos = waitPos;
        position = waitPos;
        cachedTransform.localScale = Vector3.one * data.scale;

        animator = GetComponent<Animator>();
        if (animator == null)
        {
            animator = gameObject.AddComponent<Animator>();
        }
        if (body == null)
        {
            body = new GameObject("body").transform;
            body.SetParent(cachedTransform, false);
        }
        SetEffectPoint();
        face = GetComponentInChildren<IFaceManager>();

        GameObject ui = new GameObject("dynamic ui");
        ui.transform.SetParent(cachedTransform, false);
        dynamicUi = ui.AddComponent<BattleDynamicUI>();

        stat = new BattlePlayerStat(this);
        stat.position = BattleParty.MAX_MEMBER - slot;

        skills.Clear();
        foreach (CharacterSkill cs in unit.character.skills)
        {
            if (cs != null && cs.isOpen)
            {
                skills.Add(BattleSkill.GetSkill(this, cs));
            }
        }
        if (unit.character is Enemy && data.bossSkill != 0)
        {
            skills.Add(BattleSkill.GetSkill(this, new CharacterSkill(unit.character, skills.Count, data.bossSkill, 1)));
        }
        ai = new BattlePlayerAi(this);
        state = BattlePlayerState.Init;
    }

    /// <summary>
    /// The bones of the model where effects sit; a point the model lacks falls back to the body.
    /// </summary>
    void SetEffectPoint()
    {
        effectPoint = new Transform[10];
        effectPoint[(int)EffectPoint.root] = cachedTransform;
        effectPoint[(int)EffectPoint.body] = Bone("Bip001 Spine");
        effectPoint[(int)EffectPoint.head] = Bone("Bip001 HeadNub");
        effectPoint[(int)EffectPoint.righthand] = Bone("Bip001 R Hand");
        effectPoint[(int)EffectPoint.lefthand] = Bone("Bip001 L Hand");
        effectPoint[(int)EffectPoint.righttoe] = Bone("Bip001 R Foot");
        effectPoint[(int)EffectPoint.lefttoe] = Bone("Bip001 L Foot");
        effectPoint[(int)EffectPoint.special_01] = Bone("special 1");
        effectPoint[(int)EffectPoint.special_02] = Bone("special 2");
        effectPoint[(int)EffectPoint.weapon] = Bone("Bip001 Prop1");
    }

    Transform Bone(string name)
    {
        Transform t = body.FindName(name);
        return t != null ? t : body;
    }

    void Update()
    {
        LandHits();
        UpdateState(Time.deltaTime);
        // A fighter brought to 0 by a blow that was not the last one falls once it stands again;
        // a guard ends when the fighter's next turn drops it.
        if (isDead && state == BattlePlayerState.Idle)
        {
            state = BattlePlayerState.Death;
        }
        else if (!guard && state == BattlePlayerState.Guard)
        {
            state = BattlePlayerState.Idle;
        }
    }

    /// <summary>
    /// In an attack state, hit i of the n in the current combo step lands when the clip is
    /// (i + 1) / (n + 1) through.
    /// </summary>
    void LandHits()
    {
        if (currentSkill == null || !IsHitState(state))
        {
            return;
        }
        int repeat = currentSkill.GetRepeat(currentSkill.combo);
        float t = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        while (hitsLanded < repeat && t >= (hitsLanded + 1f) / (repeat + 1f))
        {
            currentSkill.OnSkill(hitsLanded++);
        }
    }

    static bool IsHitState(BattlePlayerState s)
    {
        return s >= BattlePlayerState.AttackSingle && s <= BattlePlayerState.AttackBoss;
    }

    public Transform cachedTransform
    {
        get
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }
            return m_cachedTransform;
        }
    }

    public Vector3 position
    {
        get { return cachedTransform.position; }
        set { cachedTransform.position = value; }
    }

    public CharacterData data
    {
        get { return unit.character.data; }
    }

    public Element ele
    {
        get { return data.element; }
    }

    public JobType job
    {
        get { return data.job; }
    }

    public int hp
    {
        get { return stat.hp; }
        set { stat.hp = value; }
    }

    public bool isDead
    {
        get { return stat.hp <= 0; }
    }

    public bool stun
    {
        get { return _stun > 0; }
    }

    /// <summary>
    /// The AI commands the fighter when its side is on auto, and while it is confused.
    /// </summary>
    public bool auto
    {
        get { return (user != null && user.auto) || _chaos > 0; }
    }

    public bool isAllyFighter
    {
        get { return isAlly && team.fighter == this; }
    }

    public bool isAttacking
    {
        get
        {
            BattlePlayerStateBase s = current as BattlePlayerStateBase;
            return s != null && s.isAttack;
        }
    }

    public void SetActive(bool val)
    {
        gameObject.SetActive(val);
    }

    public void SetAni(AniNo no)
    {
        animator.SetInteger("State", (int)no);
        if (no == AniNo.Attack)
        {
            hitsLanded = 0;
        }
    }

    public BattleSkill GetSkill(int index)
    {
        return index >= 0 && index < skills.Count ? skills[index] : null;
    }

    #region options

    /// <summary>
    /// Puts an option on the fighter. An option a skill carries may be shaken off: the fighter's
    /// own options give the chance (GetEva) against the skill in use.
    /// </summary>
    public void OnOption(OptionInfo opt)
    {
        if (opt == null || opt.no == 0)
        {
            return;
        }
        BattleManager battle = BattleManager.me;
        BattleSkill skill = battle == null ? null : battle.turnSkill;
        if (skill != null && skill.player != this && (opt == skill.opt1 || opt == skill.opt2)
            && Random.value < battleOption.GetEva(skill))
        {
            return;
        }
        OnOption(opt.no, opt.turn, opt.val);
        if (battle != null)
        {
            battle.OnText(this, opt);
        }
    }

    public void OnOption(int no, int turn, float val)
    {
        BattleOption o = BattleOption.Create(no);
        if (o == null)
        {
            return;
        }
        o.player = this;
        o.turn = turn;
        o.val = val;
        battleOption.Add(o);
    }

    /// <summary>
    /// The skill's options that work when it is used (active other than 0) go on its user.
    /// </summary>
    public void OnActiveOption(BattleSkill skill)
    {
        if (skill.opt1.active != 0)
        {
            OnOption(skill.opt1);
        }
        if (skill.opt2.active != 0)
        {
            OnOption(skill.opt2);
        }
    }

    public void CleanOptions()
    {
        battleOption.Clean();
    }

    /// <summary>
    /// Clamps hp again after the maximum has changed.
    /// </summary>
    public void ChangeMaxHp()
    {
        stat.hp = stat.hp;
    }

    #endregion

    #region damage and heal

    /// <summary>
    /// A barrier takes the blow first. A guarding fighter stays in its guard; any other one
    /// flinches.
    /// </summary>
    public void OnDamaged(int damage, SkillDamage action)
    {
        if (isDead)
        {
            return;
        }
        int rest = damage;
        if (stat.barrier > 0)
        {
            int absorbed = Mathf.Min(stat.barrier, rest);
            stat.barrier -= absorbed;
            rest -= absorbed;
        }
        hp -= rest;
        dynamicUi.DeltaHpTextOn(damage, DamageTextType.skill);
        if (face != null)
        {
            face.Damaged();
        }
        if (state != BattlePlayerState.Guard)
        {
            SetAni(AniNo.Damage);
            animator.SetInteger("DamagedNumber", action == SkillDamage.attacked ? Random.Range(0, 2) : (int)action);
            animator.SetTrigger("OnDamaged");
            state = BattlePlayerState.Damage;
        }
    }

    public void GetHeal(BattlePlayer from, int heal)
    {
        BattleManager.me.OnHeal(this, heal, true);
    }

    /// <summary>
    /// A cursed fighter takes no healing.
    /// </summary>
    public void Heal(int heal, bool textOn)
    {
        if (_curse > 0 || heal <= 0)
        {
            return;
        }
        hp += heal;
        if (textOn)
        {
            dynamicUi.DeltaHpTextOn(-heal, DamageTextType.skill);
        }
    }

    /// <summary>
    /// Brings a fallen fighter back with the hp given.
    /// </summary>
    public void Rebirth(int hp, bool isContinue)
    {
        if (!isDead)
        {
            return;
        }
        SetActive(true);
        dynamicUi.SetActive(true);
        this.isContinue = isContinue;
        this.hp = hp;
        state = BattlePlayerState.Rebirth;
    }

    public void DoAvoid()
    {
        state = BattlePlayerState.Avoid;
    }

    public void OnDamagedPanel()
    {
        if (isAlly)
        {
            BattleManager.me.OnDamagedPanel();
        }
    }

    /// <summary>
    /// The flash of a hit runs on the animator's additive layer.
    /// </summary>
    public void OnDamagedAdditive()
    {
        animator.SetTrigger("OnDamagedAdditive");
    }

    #endregion

    #region effects

    public void OnCommonEffect(int no)
    {
        Singleton<EffectManager>.Instance.OnEffect(no.ToString(), this, false);
    }

    /// <summary>
    /// The hit effect of the attacker's element, a stronger one for a critical.
    /// </summary>
    public void OnDamagedEffect(Element ele, bool critical)
    {
        string name = string.Format("hit_{0}{1}", ele.ToString().ToLower(), critical ? "_critical" : string.Empty);
        Singleton<EffectManager>.Instance.OnEffect(name, this, true);
    }

    public void OnGuardEffect(bool on)
    {
        if (on)
        {
            Singleton<EffectManager>.Instance.OnEffect("guard", this, false);
        }
        else
        {
            RemoveEffect(FindEffect("guard"));
        }
    }

    public void AddEffect(GameObject fx, bool attack)
    {
        effects.Add(fx);
        if (attack)
        {
            attackEffects.Add(fx);
        }
    }

    public GameObject FindEffect(string name)
    {
        effects.RemoveAll(e => e == null);
        return effects.Find(e => e.name == name);
    }

    public void RemoveEffect(GameObject fx)
    {
        if (fx == null)
        {
            return;
        }
        effects.Remove(fx);
        attackEffects.Remove(fx);
        Object.Destroy(fx);
    }

    public void RemoveAllAttackEffects()
    {
        foreach (GameObject fx in attackEffects.ToArray())
        {
            RemoveEffect(fx);
        }
    }

    public void OnText(string text)
    {
        dynamicUi.OnText(text);
    }

    #endregion
}
