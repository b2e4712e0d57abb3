/*
 * Per-state behaviour objects for a battle unit's finite-state machine. Each is built around one
 * BattlePlayerState value and overrides OnEnter, OnUpdate, OnCheck and OnExit as it needs. OnCheck
 * writes the next state into its ref argument and returns true to ask for a change. An attack
 * chains from AttackIntro through an intro state, then Run or straight to Attack, then a per-skill
 * attack state, then AttackOut back to Idle. These states all read the player's currentSkill, and
 * AttackOut clears it on exit, so a skill must be assigned again before the next AttackIntro.
 */
using Galrarel;
using UnityEngine;

[Version("v4")]
public class BattlePlayerStateBase : FSMBase<BattlePlayerState>
{
    protected BattleManager battle;

    protected BattlePlayer player;
    protected AudioSource audio;

    private bool m_isAttack;

    public BattlePlayerStateBase(BattlePlayer player, BattlePlayerState state) : base(state)
    {
        this.player = player;
    }

    /// <summary>
    /// Set true only in the constructors of AttackIntro, Run, Attack, the per-skill attack states
    /// and AttackOut. The other intro states and the remaining states leave it false.
    /// </summary>
    public bool isAttack
    {
        get { return m_isAttack; }
        protected set { m_isAttack = value; }
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Refreshed on every entry, so subclasses call base.OnEnter before they touch battle.
        battle = BattleManager.me;
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        return base.OnCheck(ref state);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    /// <summary>
    /// True only once the state has run longer than 0.2 seconds and the clip on the given layer has
    /// played through once (normalizedTime of 1 or more). The delay keeps a clip that already reads
    /// as finished at entry from ending the state at once.
    /// </summary>
    protected bool IsAnimationEnd(int layer = 0)
    {
        if (stateTime > 0.2f)
        {
            if (player.animator.GetCurrentAnimatorStateInfo(layer).normalizedTime >= 1f)
                return true;
        }

        return false;
    }
}


[Version("v4")]
public class BattlePlayerNone : BattlePlayerStateBase
{
    public BattlePlayerNone(BattlePlayer player) : base(player, BattlePlayerState.None)
    {
    }
}

[Version("v4")]
public class BattlePlayerInit : BattlePlayerStateBase
{
    public BattlePlayerInit(BattlePlayer player) : base(player, BattlePlayerState.Init)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }
}

[Version("v4")]
public class BattlePlayerIntro : BattlePlayerStateBase
{
    public BattlePlayerIntro(BattlePlayer player) : base(player, BattlePlayerState.Intro)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.SetAni(AniNo.Win);

        player.cachedTransform.LookAt(Vector3.zero);
    }
}


[Version("v4")]
public class BattlePlayerBoss : BattlePlayerStateBase
{
    private int eno;

    public BattlePlayerBoss(BattlePlayer player) : base(player, BattlePlayerState.BossIntro)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.SetAni(AniNo.Boss);

        player.cachedTransform.LookAt(Vector3.zero);

        player.animator.SetLayerWeight(1, 1f);
        player.animator.SetInteger("CamState", 4);
        player.animator.SetTrigger("CamBossIntro");

        // The same number, as a string, starts the effect here and finds and removes it in OnExit,
        // so both places must use eno.
        eno = 999991111;
        Singleton<EffectManager>.Instance.OnEffect(eno.ToString(), player, false);
    }

    public override void OnExit()
    {
        base.OnExit();

        // Drops layer 1 back to zero weight, undoing the weight set on entry.
        player.animator.SetLayerWeight(1, 0f);

        var fx = player.FindEffect(eno.ToString());
        if (fx != null)
            player.RemoveEffect(fx);
    }
}


[Version("v4")]
public class BattlePlayerIdle : BattlePlayerStateBase
{
    public BattlePlayerIdle(BattlePlayer player) : base(player, BattlePlayerState.Idle)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.SetAni(AniNo.Idle);

        player.enemy = null;
        player.cachedTransform.LookAt(Vector3.zero);
    }
}

[Version("v4")]
public class BattlePlayerAttackIntro : BattlePlayerStateBase
{
    private ActionIntroType introType;

    public BattlePlayerAttackIntro(BattlePlayer player) : base(player, BattlePlayerState.AttackIntro)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        var skill = player.currentSkill;
        var target = skill.target;

        // A plain attack never gets an intro. The other action types take the intro kind set on
        // the character detail.
        switch (skill.info.actionType)
        {
            case SkillAction.attack:
                introType = ActionIntroType.none;
                break;
            case SkillAction.magic:
                introType = player.unit.character.detail.magic_intro;
                break;
            case SkillAction.skill:
                introType = player.unit.character.detail.skill_intro;
                break;
            case SkillAction.mainskill:
                introType = player.unit.character.detail.special_intro;
                break;
            case SkillAction.bossskill:
                introType = player.unit.character.detail.boss_intro;
                break;
        }

        // Units that are not allies keep only a special intro. For example, an enemy whose
        // skill_intro is common ends up with none and goes to NoIntro.
        if (!player.isAlly && introType != ActionIntroType.special)
            introType = ActionIntroType.none;
        player.cachedTransform.LookAt(target.position);
    }

    /// <summary>
    /// Returns true on the first check, so this state lasts a single check. Any kind other than
    /// common, illust or special, including none, leads to NoIntro.
    /// </summary>
    public override bool OnCheck(ref BattlePlayerState state)
    {
        switch (introType)
        {
            case ActionIntroType.common:
                state = BattlePlayerState.CommonIntro;
                return true;
            case ActionIntroType.illust:
                state = BattlePlayerState.IllustIntro;
                return true;
            case ActionIntroType.special:
                state = BattlePlayerState.SpecialIntro;
                return true;
            default:
                state = BattlePlayerState.NoIntro;
                return true;
        }
    }
}


[Version("v4")]
public class BattlePlayerNoIntro : BattlePlayerStateBase
{
    public BattlePlayerNoIntro(BattlePlayer player) : base(player, BattlePlayerState.NoIntro)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Turns off layer 1 and resets CamState to 0, so camera settings from an earlier intro do
        // not carry into the run.
        player.animator.SetLayerWeight(1, 0f);
        player.animator.SetInteger("CamState", 0);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        state = BattlePlayerState.Run;
        return true;
    }
}

[Version("v4")]
public class BattlePlayerCommonIntro : BattlePlayerStateBase
{
    public BattlePlayerCommonIntro(BattlePlayer player) : base(player, BattlePlayerState.CommonIntro)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.animator.SetLayerWeight(1, 1f);
        player.animator.SetInteger("CamState", 1);
        player.animator.SetInteger("CamIndex", 0);

        player.OnCommonEffect(999990351);

        battle.cameraManager.SetState(BattleCameraState.NormalScene);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // Waits on layer 1, the layer raised on entry, rather than on the base layer.
        if (IsAnimationEnd(1))
        {
            state = BattlePlayerState.Run;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
        player.animator.SetInteger("CamState", 2);
        // Picks the camera index for the run from the distance to the target: 3 units or more uses
        // index 2, and closer uses 0.
        if (Vector3.Distance(player.position, player.currentSkill.target.position) >= 3f)
            player.animator.SetInteger("CamIndex", 2);
        else
            player.animator.SetInteger("CamIndex", 0);
    }
}

[Version("v4")]
public class BattlePlayerIllustIntro : BattlePlayerStateBase
{
    public BattlePlayerIllustIntro(BattlePlayer player) : base(player, BattlePlayerState.IllustIntro)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        var skill = player.currentSkill;
        var target = skill.target;

        // Pulls the unit in only if it is farther than skill range plus target body size. Example:
        // range 2, body size 1 and distance 5 place it 3 units from the target on the same line. A
        // nearer unit is left where it is.
        var dist = player.position - target.position;
        if (dist.magnitude > skill.max_range + target.bodySize)
            player.position = target.position + dist.normalized * (skill.max_range + target.bodySize);

        player.animator.SetLayerWeight(1, 0f);
        player.animator.SetInteger("CamState", 0);

        battle.ShowSkillEffect(player, player.currentSkill);
        SoundControl.PlayFxs("31027", 1f);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // Waits 0.8 seconds of state time before moving to Attack, whatever the animation is
        // doing.
        if (stateTime > 0.8f)
        {
            state = BattlePlayerState.Attack;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
        // Hides the skill effect that ShowSkillEffect displayed on entry.
        battle.skillEffect.SetActive(false);
    }
}

[Version("v4")]
public class BattlePlayerSpecialIntro : BattlePlayerStateBase
{
    public BattlePlayerSpecialIntro(BattlePlayer player) : base(player, BattlePlayerState.SpecialIntro)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        var skill = player.currentSkill;
        var target = skill.target;

        var dist = player.position - target.position;
        // Unlike IllustIntro, this always sets the distance to exactly range plus body size, so it
        // can move the unit outward as well as inward.
        player.position = target.position + dist.normalized * (skill.max_range + target.bodySize);

        player.animator.SetLayerWeight(1, 1f);
        player.animator.SetInteger("CamState", 3);
        player.animator.SetTrigger("CamSpecial");

        battle.cameraManager.SetState(BattleCameraState.SpecialScene);
        battle.mainUI.OnSkillName(skill.info.displayName);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // Moves to Attack on the first check. The special camera and skill name started on entry
        // carry on into the attack states.
        state = BattlePlayerState.Attack;
        return true;
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}


[Version("v4")]
public class BattlePlayerRun : BattlePlayerStateBase
{
    private Vector3 startPos;
    private Vector3 targetPos;
    private bool run;
    private float speed = 1f;

    public BattlePlayerRun(BattlePlayer player) : base(player, BattlePlayerState.Run)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        run = false;
        speed = 4.5f;
        startPos = player.position;

        var skill = player.currentSkill;
        var target = skill.target;

        // A target on the unit's own side leaves targetPos at the current position. OnCheck then
        // passes at once, and no run animation or sound plays.
        if (player.isAlly == target.isAlly)
            targetPos = player.position;
        else
        {
            var dist = player.position - target.position;

            // Skills with range above 3, and any magic skill, aim at waitPos without running. run
            // stays false, so OnUpdate never moves the unit, and OnCheck passes only once it is
            // within 0.05 of waitPos.
            if (skill.max_range > 3f || player.currentSkill.info.actionType == SkillAction.magic)
            {
                targetPos = player.waitPos;
                run = false;
            }
            else
            {
                // A melee approach stops at range plus body size from the target, on the line from
                // the target toward the unit.
                targetPos = target.position + dist.normalized * (skill.max_range + target.bodySize);
                run = true;
                audio = SoundControl.PlayFxs("31005", 1f);
            }
        }

        if (run)
            player.SetAni(AniNo.Run);
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
        if (run)
        {
            // The lerp factor is stateTime times 4.5, so the run takes about 0.22 seconds at any
            // distance. Vector3.Lerp clamps the factor at 1, which leaves the unit on targetPos.
            player.position = Vector3.Lerp(startPos, targetPos, stateTime * speed);
            player.cachedTransform.LookAt(targetPos);
        }
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // 0.05 is the arrival tolerance, the same one AttackOut uses.
        if (Vector3.Distance(player.position, targetPos) <= 0.05f)
        {
            state = BattlePlayerState.Attack;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        if (audio != null)
        {
            // The run sound started in OnEnter is stopped and released here. audio is set only on
            // the melee path, hence the null check.
            audio.loop = false;
            audio.Stop();
            audio = null;
        }

        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttack : BattlePlayerStateBase
{
    public BattlePlayerAttack(BattlePlayer player) : base(player, BattlePlayerState.Attack)
    {
        isAttack = true;
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        var skill = player.currentSkill;

        // An action type not listed here returns false and leaves the unit in Attack.
        switch (skill.info.actionType)
        {
            case SkillAction.attack:
                // A total_combo of 1 is a single hit. Any other value goes to the combo state.
                if (skill.total_combo == 1) state = BattlePlayerState.AttackSingle;
                else state = BattlePlayerState.AttackCombo;
                return true;
            case SkillAction.skill:
                state = BattlePlayerState.AttackSkill;
                return true;
            case SkillAction.magic:
                state = BattlePlayerState.AttackMagic;
                return true;
            case SkillAction.mainskill:
                state = BattlePlayerState.AttackSpecial;
                return true;
            case SkillAction.bossskill:
                state = BattlePlayerState.AttackBoss;
                return true;
        }

        return false;
    }
}

[Version("v4")]
public class BattlePlayerAttackSingle : BattlePlayerStateBase
{
    public BattlePlayerAttackSingle(BattlePlayer player) : base(player, BattlePlayerState.AttackSingle)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        var skill = player.currentSkill;
        skill.TargetFix();
        player.cachedTransform.LookAt(skill.target.position);
        player.SetAni(AniNo.Attack);

        player.animator.SetInteger("SkillNumber", 0);
        // ChainNumber -1 marks a single attack, while the combo state passes combo - 1.
        player.animator.SetInteger("ChainNumber", -1);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            state = BattlePlayerState.AttackOut;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttackCombo : BattlePlayerStateBase
{
    public BattlePlayerAttackCombo(BattlePlayer player) : base(player, BattlePlayerState.AttackCombo)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        var skill = player.currentSkill;
        skill.TargetFix();
        player.cachedTransform.LookAt(skill.target.position);
        player.SetAni(AniNo.Attack);

        player.animator.SetInteger("SkillNumber", 0);
        // Each pass through Attack re-enters this state with the next chain index. For example,
        // combo 2 sets ChainNumber 1.
        player.animator.SetInteger("ChainNumber", skill.combo - 1);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            var skill = player.currentSkill;

            if (skill.attackInfo.Count == 0)
            {
                Debug.LogError("target count is zero");
            }

            // Continues while combo is below info.combo and the first attackInfo entry holds a
            // value at combo + 1. Example: with info.combo 3 and combo 1, it checks index 2,
            // raises combo to 2 and returns to Attack, which sends the unit here again. Otherwise
            // the attack ends in AttackOut.
            if (skill.combo < skill.info.combo && skill.attackInfo[0][skill.combo+1] != null)
            {
                skill.combo++;
                state = BattlePlayerState.Attack;
            }
            else
                state = BattlePlayerState.AttackOut;

            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttackSkill : BattlePlayerStateBase
{
    public BattlePlayerAttackSkill(BattlePlayer player) : base(player, BattlePlayerState.AttackSkill)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // An ally's skill use is counted in the area report only when an area exists.
        if (player.isAlly && battle.area != null)
            battle.area.report.skillCnt++;

        var skill = player.currentSkill;
        skill.TargetFix();
        player.cachedTransform.LookAt(skill.target.position);
        player.SetAni(AniNo.Attack);

        player.animator.SetInteger("SkillNumber", 2);
        // Only allies switch the camera to closed, but OnExit restores the normal camera for any
        // unit.
        if (player.isAlly)
            battle.cameraManager.OnClosed();
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            var skill = player.currentSkill;

            if (skill.attackInfo.Count == 0)
            {
                Debug.LogError("target count is zero");
            }

            state = BattlePlayerState.AttackOut;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        battle.cameraManager.OnNormal();
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttackMagic : BattlePlayerStateBase
{
    public BattlePlayerAttackMagic(BattlePlayer player) : base(player, BattlePlayerState.AttackMagic)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        if (player.isAlly && battle.area != null)
            battle.area.report.skillCnt++;

        var skill = player.currentSkill;
        skill.TargetFix();
        player.cachedTransform.LookAt(skill.target.position);
        player.SetAni(AniNo.Attack);
        player.animator.SetInteger("SkillNumber", 1);

        player.OnCommonEffect(999990521);

        // Magic marks the skill ended as soon as it starts. AttackOut waits for endSkill before it
        // returns to Idle.
        player.currentSkill.endSkill = true;

        SoundControl.PlayFxs("31018", 1f);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            var skill = player.currentSkill;
            state = BattlePlayerState.AttackOut;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttackSpecial : BattlePlayerStateBase
{
    public BattlePlayerAttackSpecial(BattlePlayer player) : base(player, BattlePlayerState.AttackSpecial)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        if (player.isAlly && battle.area != null)
            battle.area.report.skillCnt++;

        var skill = player.currentSkill;
        skill.TargetFix();
        // StartSpecialSkill runs after TargetFix. OnUpdate then passes the elapsed state time to
        // OnSpecialSkill each frame, and OnExit calls EndSpecialSkill, so these three calls
        // bracket the animation.
        skill.StartSpecialSkill();
        player.cachedTransform.LookAt(skill.target.position);
        player.SetAni(AniNo.Attack);
        player.animator.SetInteger("SkillNumber", 3);
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);

        player.currentSkill.OnSpecialSkill(stateTime);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            var skill = player.currentSkill;

            if (skill.attackInfo.Count == 0)
            {
                Debug.LogError("target count is zero");
            }

            state = BattlePlayerState.AttackOut;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        player.currentSkill.EndSpecialSkill();
        // Clears attack effects only after the special skill has been ended.
        player.RemoveAllAttackEffects();
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttackBoss : BattlePlayerStateBase
{
    public BattlePlayerAttackBoss(BattlePlayer player) : base(player, BattlePlayerState.AttackBoss)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        var skill = player.currentSkill;
        skill.TargetFix();
        player.cachedTransform.LookAt(skill.target.position);
        player.SetAni(AniNo.Attack);
        player.animator.SetInteger("SkillNumber", 4);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            var skill = player.currentSkill;

            if (skill.attackInfo.Count == 0)
            {
                Debug.LogError("target count is zero");
            }

            state = BattlePlayerState.AttackOut;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        player.RemoveAllAttackEffects();
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAttackOut : BattlePlayerStateBase
{
    private Vector3 startPos;
    private Vector3 targetPos;
    private bool move;
    private float speed = 1f;

    public BattlePlayerAttackOut(BattlePlayer player) : base(player, BattlePlayerState.AttackOut)
    {
        isAttack = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        speed = 2f;
        startPos = player.position;
        targetPos = player.waitPos;

        // move is false when the unit already stands on waitPos, as after a ranged or magic
        // attack, so the unit just idles there.
        move = Vector3.Distance(startPos, targetPos) > Mathf.Epsilon;

        // Leaving a non-action camera restores the battle camera and turns off layer 1. A
        // special-scene camera also snaps the unit straight to waitPos instead of sliding it back.
        if (battle.cameraManager.GetCurrentState() != BattleCameraState.Action)
        {
            if (battle.cameraManager.GetCurrentState() == BattleCameraState.SpecialScene)
            {
                move = false;
                player.position = player.waitPos;
            }

            battle.SetBattleCamera();

            player.animator.SetLayerWeight(1, 0f);
            player.animator.SetInteger("CamState", 0);
        }

        if (move)
        {
            player.SetAni(AniNo.Avoid);
            player.animator.SetInteger("SideStep", 0);
            SoundControl.PlayFxs("31006", 1f);
        }
        else
            player.SetAni(AniNo.Idle);
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
        // A speed of 2 makes the slide back take about 0.5 seconds.
        if (move)
            player.position = Vector3.Lerp(startPos, targetPos, stateTime * speed);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // Needs both the skill's endSkill flag and arrival within 0.05 of waitPos. A skill not yet
        // marked ended keeps the unit here even after it is home.
        if (player.currentSkill.endSkill && Vector3.Distance(player.position, targetPos) <= 0.05f)
        {
            state = BattlePlayerState.Idle;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        // Resets the skill's turn counter from its detail and clears currentSkill. States that
        // read currentSkill need a new skill before the next attack.
        player.currentSkill.turn = player.currentSkill.detail.turn;
        player.currentSkill = null;
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerGuard : BattlePlayerStateBase
{
    public bool pause;

    public BattlePlayerGuard(BattlePlayer player) : base(player, BattlePlayerState.Guard)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // guardCnt drops by one on every entry.
        player.guardCnt--;

        pause = false;
        player.SetAni(AniNo.Guard);

        player.OnGuardEffect(true);
        audio = SoundControl.PlayFxs("31001", 1f);
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
    }

    /// <summary>
    /// Never asks for a change, so leaving Guard depends on a transition made outside this class.
    /// </summary>
    public override bool OnCheck(ref BattlePlayerState state)
    {
        return false;
    }

    public override void OnExit()
    {
        player.OnGuardEffect(false);
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerAvoid : BattlePlayerStateBase
{
    private bool endAvoid;

    public BattlePlayerAvoid(BattlePlayer player) : base(player, BattlePlayerState.Avoid)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.SetAni(AniNo.Avoid);

        SoundControl.PlayFxs("31001", 1f);

        var move = 0.5f;
        // The side step is half a unit, with the sign flipped for allies.
        if (player.isAlly) move *= -1f;

        // A coin flip picks the side. The unit steps away for 0.2 seconds, pauses 0.3 seconds,
        // then takes 0.2 seconds to return to waitPos.x, 0.7 seconds in all.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        {
            player.animator.SetInteger("SideStep", 1);
            LeanTween.moveX(player.gameObject, player.position.x - move, 0.2f).setOnComplete(() =>
            {
                LeanTween.delayedCall(0.3f, () => { LeanTween.moveX(player.gameObject, player.waitPos.x, 0.2f); });
            });
        }
        else
        {
            player.animator.SetInteger("SideStep", -1);
            LeanTween.moveX(player.gameObject, player.position.x + move, 0.2f).setOnComplete(() =>
            {
                LeanTween.delayedCall(0.3f, () => { LeanTween.moveX(player.gameObject, player.waitPos.x, 0.2f); });
            });
        }

        player.dynamicUi.AvoidTextOn();

        endAvoid = false;
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);

        // Once the dodge clip ends, the idle animation plays while the state stays Avoid.
        if (!endAvoid && IsAnimationEnd(0))
        {
            player.SetAni(AniNo.Idle);
        }
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // Avoid lasts until the battle leaves ACTION, then returns to Idle.
        if (battle.state != BattleState.ACTION)
        {
            state = BattlePlayerState.Idle;
            return true;
        }

        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerDamage : BattlePlayerStateBase
{
    public BattlePlayerDamage(BattlePlayer player) : base(player, BattlePlayerState.Damage)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        selfTransition = true;
        player.OnDamagedPanel();
        player.OnDamagedAdditive();

        // Only allies shake the camera when hit.
        if (player.isAlly)
            battle.cameraManager.Shake();
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            state = BattlePlayerState.Idle;
            return true;
        }

        return false;
    }
}

[Version("v4")]
public class BattlePlayerDeath : BattlePlayerStateBase
{
    public BattlePlayerDeath(BattlePlayer player) : base(player, BattlePlayerState.Death)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // An ally's death is counted in the area report only when an area exists.
        if (player.isAlly && battle.area != null)
            battle.area.report.charDieCnt++;

        player.SetAni(AniNo.Death);
        player.OnDamagedAdditive();

        // message
        player.OnCommonEffect(999990311);
        SoundControl.PlayFxs("99990311", 1f);
        player.enemy = null;

        // team 값 변경
        player.team.AddDeadPlayer(player);
        // Moving the unit to the team's dead list and out of the turn manager keeps it from taking
        // further turns. Rebirth reverses both steps.
        battle.turnManager.RemovePlayer(player);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        // Needs both the death clip finished and more than 2 seconds in the state before moving to
        // Out.
        if (IsAnimationEnd(0) && stateTime > 2f)
        {
            state = BattlePlayerState.Out;
            return true;
        }

        return false;
    }
}

[Version("v4")]
public class BattlePlayerOut : BattlePlayerStateBase
{
    public BattlePlayerOut(BattlePlayer player) : base(player, BattlePlayerState.Out)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Hides the unit. Out has no OnCheck of its own.
        player.SetActive(false);
    }
}

[Version("v4")]
public class BattlePlayerRebirth : BattlePlayerStateBase
{
    public BattlePlayerRebirth(BattlePlayer player) : base(player, BattlePlayerState.Rebirth)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Revival starts at waitPos, facing the centre of the field.
        player.position = player.waitPos;
        player.cachedTransform.LookAt(Vector3.zero);
        player.SetAni(AniNo.Rebirth);

        // message
        player.OnCommonEffect(999990321);

        // 출진 음성
        if (!player.isContinue)
            SoundControl.PlayFxs("31017", 1f);

        // team 값 변경
        player.team.AddLivingPlayer(player);
        battle.turnManager.AddPlayer(player);
        // isContinue is cleared after use, so only the next rebirth after it is set skips the
        // voice.
        player.isContinue = false;
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            state = BattlePlayerState.Idle;
            return true;
        }
        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

[Version("v4")]
public class BattlePlayerWin : BattlePlayerStateBase
{
    private bool check;

    public BattlePlayerWin(BattlePlayer player) : base(player, BattlePlayerState.Win)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.cachedTransform.LookAt(Vector3.zero);
        player.SetAni(AniNo.Win);

        player.OnCommonEffect(999990331);

        player.dynamicUi.SetActive(false);
        check = false;
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);

        // check makes the switch to idle happen once, after the win clip first ends. Win has no
        // OnCheck of its own.
        if (!check)
        {
            if (IsAnimationEnd(0))
            {
                check = true;
                player.SetAni(AniNo.Idle);
            }
        }
    }
}

[Version("v4")]
public class BattlePlayerLose : BattlePlayerStateBase
{
    public BattlePlayerLose(BattlePlayer player) : base(player, BattlePlayerState.Lose)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Dead units are hidden unless isAllyFighter is set. A dead ally fighter stays visible
        // with no lose animation, and a living unit plays Lose.
        if (player.isDead)
        {
            if (!player.isAllyFighter)
                player.SetActive(false);
        }
        else
        {
            player.SetAni(AniNo.Lose);
        }

        // face may be null, so it is checked before Lose is called.
        if (player.face != null)
            player.face.Lose();

        player.OnCommonEffect(999990341);

        player.dynamicUi.SetActive(false);
    }

    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
    }
}

[Version("v4")]
public class BattlePlayerItem : BattlePlayerStateBase
{
    public BattlePlayerItem(BattlePlayer player) : base(player, BattlePlayerState.Item)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // The area report counts the item only when an area exists. The user game report is
        // updated on every item use.
        if (battle.area != null)
            battle.area.report.itemCnt++;
        Reef.user.gameReporter.SetGameReport(GameReportType.UseBattleItem, 1);

        player.SetAni(AniNo.FieldAttack);
        player.OnCommonEffect(999990511);
        SoundControl.PlayFxs("31019", 1f);
    }

    public override bool OnCheck(ref BattlePlayerState state)
    {
        if (IsAnimationEnd(0))
        {
            state = BattlePlayerState.Idle;
            return true;
        }

        return false;
    }
}

[Version("v4")]
public class BattlePlayerWaitingNextWave : BattlePlayerStateBase
{
    public BattlePlayerWaitingNextWave(BattlePlayer player) : base(player, BattlePlayerState.WaitingWaveChange)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }
}

[Version("v4")]
public class BattlePlayerWaveChange : BattlePlayerStateBase
{
    private GameObject effect;

    public BattlePlayerWaveChange(BattlePlayer player) : base(player, BattlePlayerState.WaveChange)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        player.position = player.waitPos;
        player.cachedTransform.LookAt(Vector3.zero);

        player.SetActive(true);

        // The unit starts 2 units above its normal body position, squashed to zero width and depth
        // at double height, all scaled by data.scale.
        player.body.localPosition = Vector3.up * 2f;
        player.cachedTransform.localScale = new Vector3(0f, 2f, 0f) * player.data.scale;
        effect = UnityEngine.Object.Instantiate(battle.waveEffectPref);
        effect.transform.position = player.position;

        player.SetAni(AniNo.Idle);

        // After a 0.3 second delay, a 0.5 second easeInQuart tween takes val from 0 to 1. At val
        // 0.5 the body sits 1 unit up and the scale is (0.5, 1.5, 0.5) times data.scale.
        LeanTween.value(0f, 1f, 0.5f).setDelay(0.3f).setOnUpdate((float val) =>
        {
            player.body.localPosition = Vector3.up * (2f - val * 2f);
            player.cachedTransform.localScale = new Vector3(val, 2f - val, val) * player.data.scale;
        }).setEase(LeanTweenType.easeInQuart).setOnComplete(() =>
        {
            // Ends the tween on the exact rest position and a uniform data.scale.
            player.body.localPosition = Vector3.zero;
            player.cachedTransform.localScale = Vector3.one * player.data.scale;
        });
    }

    public override void OnExit()
    {
        // Destroys the wave effect created on entry.
        UnityEngine.Object.Destroy(effect);
        base.OnExit();
    }
}
