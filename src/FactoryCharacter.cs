/*
 * Drives one character in the animation test scene. Each action method first returns the enemy to
 * State 2 with zero walk speed, then sets this character's animator parameters; attack-type
 * actions also resolve the matching BattleSkill from the unit's skills. Skill and MainSkill run a
 * coroutine that plays an intro and, for the special intro, makes the special camera follow an
 * animated camera bone until EndAttack sets endAttack. Most of the remaining handlers return at
 * once on the enemy and otherwise only append their name to FactoryManager's message panel. Init
 * must run first, since it stores unit and builds effectPoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Galrarel;

[System.Serializable]
public class FactoryCharacter : Player
{
    /// <summary>
    /// Set by Init; SetWeaponPos, GetSkill, Skill, MainSkill and _OnAttack all read it.
    /// </summary>
    public Character unit;
    /// <summary>
    /// Indexed by casting EffectPoint values. SetEffectPoint allocates 10 slots and fills head,
    /// body, root, both hands, both toes, two special bones and weapon; any other index stays null.
    /// </summary>
    public Transform[] effectPoint;
    Transform weaponPos;
    /// <summary>
    /// Last skill resolved by GetSkill. _OnAttack reads its repeat count, attack type and damage
    /// type, so a hit uses whatever skill the most recent attack-type action found.
    /// </summary>
    public BattleSkill skill;
    /// <summary>
    /// Set to n + 1 by Attack, copied into each resolved skill and passed to GetRepeat; the other
    /// actions leave it unchanged.
    /// </summary>
    public int combo;
    /// <summary>
    /// Cleared when _Skill starts and set by EndAttack; the special-intro loop in _Skill runs until
    /// it becomes true.
    /// </summary>
    bool endAttack;

    public void Init(Character c)
    {
        unit = c;
        selector.Select(1);
        SetEffectPoint();

        if (illustEffect != null) illustEffect.SetLayer("Illust Effect");
    }

    public void SetEffectPoint()
    {
        effectPoint = new Transform[10];
        // Bones are looked up by Biped names under body, while the root slot is this transform
        // itself.
        effectPoint[(int)EffectPoint.head] = body.FindName("Bip001 HeadNub");
        effectPoint[(int)EffectPoint.body] = body.FindName("Bip001 Spine");
        effectPoint[(int)EffectPoint.root] = transform;
        effectPoint[(int)EffectPoint.righthand] = body.FindName("Bip001 R Hand");
        effectPoint[(int)EffectPoint.lefthand] = body.FindName("Bip001 L Hand");
        effectPoint[(int)EffectPoint.righttoe] = body.FindName("Bip001 R Foot");
        effectPoint[(int)EffectPoint.lefttoe] = body.FindName("Bip001 L Foot");
        effectPoint[(int)EffectPoint.special_01] = body.FindName("special 1");
        effectPoint[(int)EffectPoint.special_02] = body.FindName("special 2");

        // Must run before the weapon slot is filled, because it is what assigns weaponPos.
        SetWeaponPos();

        effectPoint[(int)EffectPoint.weapon] = weaponPos;
    }

    void SetWeaponPos()
    {
        // With no unit, as when SetEffectPoint runs on the enemy without Init, weaponPos keeps its
        // current value.
        if (unit == null) return;
        string s = string.Empty;
        // Picks the weapon bone name from the job. A job without a case logs an error and returns,
        // leaving weaponPos untouched.
        switch(unit.data.job)
        {
            case JobType.assassin: s = "weapon_tag_r"; break;
            case JobType.defender: s = "weapon_tag_01"; break;
            case JobType.knight: s = "weapon_tag_sword"; break;
            case JobType.magician: s = "weapon_tag_01"; break;
            case JobType.ranger: s = "weapon_tag_01"; break;
            default: Debug.LogErrorFormat("{0} weapon tag is null", name); return;
        }

        weaponPos = body.FindName(s);

        // Falls back to Bip001 Prop1, then to the left hand, when the job's tag bone is not found.
        if (weaponPos == null) weaponPos = body.FindName("Bip001 Prop1");
        if (weaponPos == null) weaponPos = body.FindName("Bip001 L Hand");
    }

    //이동 취소
    void InitPos()
    {
        // Acts on the enemy, not on this character. The action methods call this first, so the
        // enemy is back at State 2 with zero walk speed before this character's parameters change.
        FactoryManager.me.enemy.animator.SetInteger("State", 2);
        FactoryManager.me.enemy.animator.SetFloat("WalkSpeed", 0f);
    }

    public void Idle()
    {
        InitPos();
        animator.SetInteger("State", 2);
        animator.SetFloat("WalkSpeed", 0f);
    }

    public void Win()
    {
        InitPos();
        animator.SetInteger("State", 5);
    }

    public void Lose()
    {
        InitPos();
        animator.SetInteger("State", 6);
    }

    public void Item()
    {
        InitPos();
        animator.SetInteger("State", 4);
    }

    public void OnForward()
    {
        InitPos();
        animator.SetInteger("State", 2);
        // Movement shares State 2 with Idle but uses walk speed 1. x and y give the direction,
        // here (0, 1); the other moves use (0, -1), (1, 0) and (-1, 0).
        animator.SetFloat("WalkSpeed", 1f);
        animator.SetFloat("x", 0);
        animator.SetFloat("y", 1);
    }

    public void OnBack()
    {
        InitPos();
        animator.SetInteger("State", 2);
        animator.SetFloat("WalkSpeed", 1f);
        animator.SetFloat("x", 0);
        animator.SetFloat("y", -1);
    }

    public void OnRight()
    {
        InitPos();
        animator.SetInteger("State", 2);
        animator.SetFloat("WalkSpeed", 1f);
        animator.SetFloat("x", 1);
        animator.SetFloat("y", 0);
    }

    public void OnLeft()
    {
        InitPos();
        animator.SetInteger("State", 2);
        animator.SetFloat("WalkSpeed", 1f);
        animator.SetFloat("x", -1);
        animator.SetFloat("y", 0);
    }

    public void Backstep()
    {
        InitPos();
        // The three steps share State 105 and differ only in SideStep: 0 for back, 1 for right, -1
        // for left.
        animator.SetInteger("State", 105);
        animator.SetInteger("SideStep", 0);
    }

    public void Rightstep()
    {
        InitPos();
        animator.SetInteger("State", 105);
        animator.SetInteger("SideStep", 1);
    }

    public void Leftstep()
    {
        InitPos();
        animator.SetInteger("State", 105);
        animator.SetInteger("SideStep", -1);
    }

    public void Intro()
    {
        InitPos();
        animator.SetInteger("State", 404);
    }

    /// <summary>
    /// Scans the unit's skills in order, skipping null entries or null data. Takes the first whose
    /// actionType equals (SkillAction)n, builds its BattleSkill and stamps the current combo. If
    /// none matches, skill keeps its previous value.
    /// </summary>
    void GetSkill(int n)
    {
        for (int i = 0; i < unit.skills.Length; i++)
        {
            CharacterSkill s = unit.skills[i];
            if (s == null || s.data == null) continue;

            if (s.data.actionType == (SkillAction)n)
            {
                skill = BattleSkill.GetSkill(null, s);
                skill.combo = combo;
                break;
            }
        }
    }

    public void Attack(int n)
    {
        InitPos();
        // combo is n + 1 while ChainNumber gets n, so Attack(2) gives combo 3 and ChainNumber 2.
        // It is set before GetSkill so the new skill picks it up.
        combo = n + 1;
        animator.SetInteger("State", 103);
        animator.SetInteger("SkillNumber", 0);
        animator.SetInteger("ChainNumber", n);
        GetSkill(0);
    }

    public void Magic()
    {
        InitPos();
        animator.SetInteger("State", 103);
        animator.SetInteger("SkillNumber", 1);
        // Magic, Skill, MainSkill and BossSkill use SkillNumber 1 to 4 and resolve the skill with
        // the same action number; basic attacks use 0.
        GetSkill(1);
    }

    public void Skill()
    {
        // Skill passes the unit's skill_intro and MainSkill its special_intro; both run through
        // _Skill.
        StartCoroutine(_Skill(2, unit.detail.skill_intro));
    }

    /// <summary>
    /// The illust intro shows illustEffect on the illust camera for 1.65 seconds, then returns to
    /// the normal camera. The special intro switches to the special camera and starts the camera
    /// animation, and once the skill starts, keeps the camera on the Camera001 bone until
    /// EndAttack. Other intro types go straight to the skill. Camera state is reset at the end in
    /// every case.
    /// </summary>
    IEnumerator _Skill(int no, ActionIntroType type)
    {
        Camera cam = null;
        Transform camPosition = null;
        Transform camTarget = null;
        endAttack = false;

        if (type == ActionIntroType.illust)
        {
            illustEffect.SetActive(true);
            FactoryManager.me.OnIllustCam();
            yield return new WaitForSeconds(1.65f);
            FactoryManager.me.OnNormalCam();
            illustEffect.SetActive(false);
        }
        else if (type == ActionIntroType.special)
        {
            cam = FactoryManager.me.OnSpecialCam();
            // Animator layer 1 is enabled together with CamState 3 and the CamSpecial trigger;
            // both are reset after the loop.
            animator.SetLayerWeight(1, 1f);
            animator.SetInteger("CamState", 3);
            animator.SetTrigger("CamSpecial");
            // Both bones are looked up under this transform, and the follow loop below needs them.
            camPosition = transform.FindName("Camera001");
            camTarget = transform.FindName("Camera001.Target");
        }

        InitPos();
        animator.SetInteger("State", 103);
        animator.SetInteger("SkillNumber", no);
        GetSkill(no);

        float time = 0f;
        bool onSlow = false;

        if (type == ActionIntroType.special)
        {
            while (!endAttack)
            {
                // Fires OnSlow once, when elapsed time reaches slowFrame at 30 frames per second;
                // slowFrame 45 fires after 1.5 seconds, and 0 disables it.
                if (FactoryManager.me.slowFrame != 0 && !onSlow && time >= FactoryManager.me.slowFrame / 30f)
                {
                    onSlow = true;
                    OnSlow(30);
                }
                // Copies the animated bone's position every frame and uses the bone's up vector,
                // so camera roll follows the animation too.
                cam.transform.position = camPosition.position;
                cam.transform.LookAt(camTarget, camPosition.up);
                time += Time.deltaTime;
                yield return null;
            }
        }
        // Reached for every intro type, so illust and plain skills also end on the normal camera
        // with layer 1 weight and CamState cleared.
        FactoryManager.me.OnNormalCam();
        animator.SetLayerWeight(1, 0f);
        animator.SetInteger("CamState", 0);
    }

    public void MainSkill()
    {
        StartCoroutine(_Skill(3, unit.detail.special_intro));
    }

    public void BossSkill()
    {
        InitPos();
        animator.SetInteger("State", 103);
        animator.SetInteger("SkillNumber", 4);
        GetSkill(4);
    }

    public void Run()
    {
        InitPos();
        animator.SetInteger("State", 102);
    }

    public void Tagaction()
    {
        InitPos();
        animator.SetInteger("State", 303);
    }

    public void Damaged(int n)
    {
        InitPos();
        // Sets DamagedNumber and fires OnDamaged; GuardBreak fires the same trigger without
        // changing State or DamagedNumber.
        animator.SetInteger("State", 202);
        animator.SetInteger("DamagedNumber", n);
        animator.SetTrigger("OnDamaged");
    }

    public void Knockdown()
    {
        InitPos();
        animator.SetInteger("State", 203);
    }

    public void Groggy()
    {
        InitPos();
        animator.SetInteger("State", 401);
    }

    public void Die()
    {
        InitPos();
        animator.SetInteger("State", 204);
    }

    public void Rebirth()
    {
        InitPos();
        animator.SetInteger("State", 403);
    }

    public void Guard()
    {
        InitPos();
        animator.SetInteger("State", 205);
    }

    public void GuardBreak()
    {
        InitPos();
        animator.SetTrigger("OnDamaged");
    }

    public void OnAttack(int repeatIndex)
    {
        StartCoroutine(_OnAttack(repeatIndex));
    }

    /// <summary>
    /// Resolves one hit of the current skill after the frame ends. last is true only on the final
    /// repeat: if GetRepeat(combo) is 3, repeatIndex 2 is last. A throw skill spawns a pooled throw
    /// object; any other skill plays the damaged effect on the enemy and picks a reaction.
    /// </summary>
    IEnumerator _OnAttack(int repeatIndex)
    {
        yield return new WaitForEndOfFrame();
        bool last = (repeatIndex + 1) == skill.GetRepeat(combo);
        FactoryManager.me.DisplayMsg(string.Format("OnAttack : {0} [{1}]", repeatIndex.ToString(), last), true);

        if (skill.info.attackType == AttackType.throwobject)
        {
            string id = skill.info.throwOb;
            ThrowobjectData data = ThrowobjectSheet.sheet.GetItem(id);

            // The pooled object is kept inactive with its own ThrowObject disabled. The added
            // ThrowObjectTest receives this character, the enemy, the sheet data, the skill and
            // last.
            ModelPool.GetThrowObject(id, (go) =>
            {
                go.SetActive(false);
                ThrowObject t = go.GetComponent<ThrowObject>();
                t.enabled = false;
                ThrowObjectTest te = go.AddComponent<ThrowObjectTest>();
                te.Init(this, FactoryManager.me.enemy, data, skill, last);
            });
        }
        else
        {
            // The % 10000 keeps only the low four digits as the action number, so 1020005 gives 5.
            FactoryManager.me.enemy.OnDamagedEffect(unit.data.baseCharNo, skill.damaged_effect % 10000);

            if (last)
            {
                // Damage types without a case give no reaction on the last hit. Earlier hits play
                // damage 0 or 1 at random, since the integer Random.Range excludes its maximum.
                switch (skill.info.damageType)
                {
                    case SkillDamage.attacked: FactoryManager.me.enemy.Damaged(Random.Range(0, 2)); break;
                    case SkillDamage.attacked_strong: FactoryManager.me.enemy.Damaged(2); break;
                    case SkillDamage.attacked_super: FactoryManager.me.enemy.Knockdown(); break;
                }
            }
            else FactoryManager.me.enemy.Damaged(Random.Range(0, 2));
        }
    }

    public void Forward(float speed)
    {
        // Like most handlers below, returns at once on the enemy, so only the tested character
        // writes to the message panel.
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Forward : " + speed.ToString(), true);
    }

    public void Back(float speed)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Back : " + speed.ToString(), true);
    }

    public void Right(float speed)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Right : " + speed.ToString(), true);
}

    public void Left(float speed)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Left : " + speed.ToString(), true);
    }

    public void Stop()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Stop", true);
    }

    public void Up(float val)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Up : " + val.ToString(), true);
    }

    public void Down(float val)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Down : " + val.ToString(), true);
    }

    public void OnEffect(int no)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnEffect : " + no.ToString(), true);
        // FactoryManager.OnEffect ignores 0 and reduces no to its low four digits.
        FactoryManager.me.OnEffect(no, this);
    }

    /// <summary>
    /// Has no enemy check: _OnAttack calls it on the enemy to play the attacker's effect at the
    /// enemy's points.
    /// </summary>
    public void OnDamagedEffect(string char_no, int action_no)
    {
        FactoryManager.me.OnEffect(char_no, action_no, this);
    }

    public void OffEffect(int no)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OffEffect : " + no.ToString(), true);
    }

    public void OnSound(int no)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnSound : " + no.ToString(), true);
    }

    public void OffSound(int no)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OffSound : " + no.ToString(), true);
    }

    public void ChangeTime(float val)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("ChangeTime : " + val.ToString(), true);
    }

    public void ToTarget(float val)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("ToTarget : " + val.ToString(), true);
    }

    IEnumerator __ToTarget(float time)
    {
        yield break;
    }

    public void OnAround(float length)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnAround : " + length.ToString(), true);
    }

    public void OnBomb()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnBomb", true);
    }

    public void Reload()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Reload", true);
    }

    public void OnBossIntroPanel()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnBossIntroPanel", true);
    }

    public void BoomerangEffect(int no)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("BoomerangEffect : " + no.ToString(), true);
    }

    public void ShotEffect(int no)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("ShotEffect : " + no.ToString(), true);
    }

    public void Burn()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("Burn", true);
    }

    public void OnBody()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnBody", true);
    }

    public void OffBody()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OffBody", true);
    }

    public void OnPlayerBodyInBossSkill()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnPlayerBodyInBossSkill", true);
    }

    /// <summary>
    /// Besides ending the special-intro loop, destroys every child of the special camera, where
    /// camera-point effects are parented. Destroy is deferred to the end of the frame, so
    /// childCount stays valid while looping by index.
    /// </summary>
    public void EndAttack()
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("EndAttack", true);
        endAttack = true;
        int cnt = FactoryManager.me.special.transform.childCount;
        for (int i = 0; i < cnt; i++)
        {
            Destroy(FactoryManager.me.special.transform.GetChild(i).gameObject);
        }
    }

    public void SetFov(int fov)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("SetFov : " + fov.ToString(), true);
        FactoryManager.me.special.fieldOfView = fov;
    }

    public void OnSlow(int frame)
    {
        if (this == FactoryManager.me.enemy) return;
        FactoryManager.me.DisplayMsg("OnSlow : " + frame.ToString(), true);
        // Tweens Time.timeScale from 0 up to 1 with easeOutQuart over frame / 30, so time stops
        // and then eases back; OnSlow(30) gives a tween duration of 1.
        LeanTween.value(0f, 1f, frame / 30f).setOnUpdate(val => Time.timeScale = val).setEase(LeanTweenType.easeOutQuart);
    }
}
