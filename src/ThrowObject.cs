/*
 * Projectile that flies from the caster's effect point to the target and applies one precomputed
 * hit when it arrives. Init takes either the skill, target and repeat index, and looks up that
 * target's SkillAttackInfo for the current combo step, or it takes a ready SkillAttackInfo. Each
 * FixedUpdate steers it until it is within the target's bodySize plus 1. It then plays the damage
 * effect, waits attackDelay, passes the hit to BattleManager.me.OnAttack and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Galrarel;

[Version("v4")]
public class ThrowObject : MonoBehaviour
{
    Transform m_cachedTransform;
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
    /// <summary>
    /// Child object kept at the projectile's ground-level position and turned toward the target on
    /// every physics step.
    /// </summary>
    public Transform groundTransform;
    ////////////////////////////////////////////////////////////////////////////
    BattleSkill skill;
    public BattlePlayer player { get { return skill.player; } }

    ThrowobjectData data;
    Transform _startPoint;
    Transform _targetPoint;
    int repeatIndex;

    public BattlePlayer target;
    int combo;

    /// <summary>
    /// Resolved lazily from effectPoint using data.startPoint or data.targetPoint as the index,
    /// then cached for the object's life.
    /// </summary>
    Transform startPoint { get { if (_startPoint == null) _startPoint = player.effectPoint[(int)data.startPoint]; return _startPoint; } }
    Transform targetPoint { get { if (_targetPoint == null) _targetPoint = target.effectPoint[(int)data.targetPoint]; return _targetPoint; } }

    int effectNo { get { return data.effectNo; } }
    float attackDelay { get { return data.attackDelay; } }
    /// <summary>
    /// This is twice data.speed, applied per second through deltaTime. For example, data.speed 3
    /// moves the projectile 6 units a second.
    /// </summary>
    float speed { get { return data.speed * 2; } }
    public bool pierce { get { return data.pierce; } }
    void SetActive(bool val) { gameObject.SetActive(val); }
    ////////////////////////////////////////////////////////////////////////////

    public void Init(
        BattleSkill skill
        , BattlePlayer target
        , ThrowobjectData data
        , int repeatIndex)
    {
        this.skill = skill;
        this.data = data;
        this.target = target;
        this.repeatIndex = repeatIndex;

        // combo is captured at Init, so a later change to skill.combo does not alter which hit or
        // repeat count this projectile uses. The lookup below indexes hits[combo][repeatIndex] in
        // each target's table, and First throws if no hit there matches the target.
        combo = skill.combo;
        // The hit this object carries: the one the skill worked out for the target at this combo
        // step and repeat.
        info = skill.attackInfo.Select(hits => hits[combo][repeatIndex]).First(hit => hit.target == target);
        onAttack = false;

        // The projectile is parented to the caster with unit scale and the caster's layer, then
        // placed at the start point.
        cachedTransform.SetParent(player.cachedTransform);
        cachedTransform.localScale = Vector3.one;
        this.gameObject.SetLayer(player.gameObject.layer);
        cachedTransform.position = startPoint.position;

        // Each Init makes a new ground child, and it is destroyed with this object in Release.
        GameObject ground = new GameObject("throwobject ground");

        ground.transform.SetParent(cachedTransform);
        groundTransform = ground.transform;
        SetActive(true);
    }

    /// <summary>
    /// Set-up from a prebuilt hit, which takes the skill and target from the hit itself.
    /// </summary>
    public void Init(SkillAttackInfo info, ThrowobjectData data)
    {
        skill = info.skill;
        this.data = data;
        target = info.target;
        this.info = info;

        onAttack = false;

        cachedTransform.SetParent(player.cachedTransform);
        cachedTransform.localScale = Vector3.one;
        this.gameObject.SetLayer(player.gameObject.layer);
        cachedTransform.position = startPoint.position;

        GameObject ground = new GameObject("throwobject ground");

        ground.transform.SetParent(cachedTransform);
        groundTransform = ground.transform;
        SetActive(true);
    }

    void Release()
    {
        Object.Destroy(cachedTransform.gameObject);
    }


    void FixedUpdate()
    {
        // A projectile still alive at WAVE_END is destroyed. Destroying it also stops a pending
        // _OnAttack, so that hit is never applied.
        if (BattleManager.me.state == BattleState.WAVE_END)
        {
            Release();
            return;
        }

        // cur is the position flattened to y = 0, and the 9-unit limit measures distance from the
        // world origin. For example, a projectile at (7, 2, 6) gives about 9.2 and is destroyed.
        Vector3 cur = cachedTransform.position;
        cur.y = 0;

        groundTransform.position = cur;
        groundTransform.LookAt(target.cachedTransform);

        if (cur.magnitude > 9f)
        {
            Release();
            return;
        }

        // The arrival test compares the flattened position with the target point's full position,
        // including its height. For example, a bodySize of 0.5 allows a distance up to 1.5.
        Vector3 diff = targetPoint.position;
        float tmp = Vector3.Magnitude(diff - cur);
        if (tmp <= target.bodySize + 1f)
        {
            OnAttack();
        }
        else
        {
            transform.LookAt(targetPoint.position);
            cachedTransform.Translate(cachedTransform.forward * Time.deltaTime * speed, Space.World);
        }
    }

    bool onAttack;
    void OnAttack()
    {
        // StartCoroutine runs _OnAttack up to its first yield at once, so onAttack is already true
        // before the next FixedUpdate calls OnAttack again while the delay runs.
        if (!onAttack)
        {
            StartCoroutine(_OnAttack());
        }
    }

    SkillAttackInfo info;
    IEnumerator _OnAttack()
    {
        onAttack = true;

        // A missed hit skips the damage effect but is still passed to OnAttack below.
        if (!info.miss)
        {
            info.target.OnDamagedEffect(player.ele, info.crit > 0);
        }
        yield return new WaitForSeconds(attackDelay);

        bool isLastAttack = repeatIndex == skill.GetRepeat(combo) - 1 && combo == skill.info.combo;
        BattleManager.me.OnAttack(info);
        // endSkill is set to true only by the projectile whose repeatIndex is the last for its
        // step, and false by the others. For example, with GetRepeat 2, index 1 sets it true and
        // index 0 sets it false.
        skill.endSkill = repeatIndex == skill.GetRepeat(combo) - 1;
        Release();
    }
}
