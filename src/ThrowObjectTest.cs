/*
 * Projectile that works with FactoryCharacter and FactoryManager instead of a battle. It flies
 * from the player's effect point toward the target's, and on arrival it plays a damage effect and
 * a reaction on FactoryManager.me.enemy, then destroys itself. Unlike ThrowObject it carries no
 * hit data, uses data.speed without doubling and arrives within 1 unit on the ground plane.
 */
using UnityEngine;


public class ThrowObjectTest : MonoBehaviour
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
    ////////////////////////////////////////////////////////////////////////////
    ThrowobjectData data;
    Transform _startPoint;
    Transform _targetPoint;

    public FactoryCharacter player;
    public FactoryCharacter target;

    public BattleSkill skill;
    /// <summary>
    /// Set for the final projectile, and only then does the skill's damage type choose the
    /// reaction.
    /// </summary>
    public bool last;

    Transform startPoint { get { if (_startPoint == null) _startPoint = player.effectPoint[(int)data.startPoint]; return _startPoint; } }
    Transform targetPoint { get { if (_targetPoint == null) _targetPoint = target.effectPoint[(int)data.targetPoint]; return _targetPoint; } }

    int effectNo { get { return data.effectNo; } }
    float attackDelay { get { return data.attackDelay; } }
    float speed { get { return data.speed; } }
    bool pierce { get { return data.pierce; } }
    void SetActive(bool val) { gameObject.SetActive(val); }
    ////////////////////////////////////////////////////////////////////////////

    public void Init(
        FactoryCharacter player
        , FactoryCharacter target
        , ThrowobjectData data
        , BattleSkill skill
        , bool last)
    {
        this.player = player;
        this.target = target;
        this.data = data;
        this.skill = skill;
        this.last = last;

        // The projectile is parented to the player with unit scale and placed at the start point,
        // with no layer change.
        cachedTransform.SetParent(player.transform);
        cachedTransform.localScale = Vector3.one;
        cachedTransform.position = startPoint.position;
        SetActive(true);
    }

    void FixedUpdate()
    {
        Vector3 cur = cachedTransform.position;
        cur.y = 0;
        // The projectile is destroyed once its flattened position is more than 9 units from the
        // world origin.
        if (cur.magnitude > 9f)
        {
            Release();
            return;
        }

        Vector3 diff = targetPoint.position;
        // Both points are flattened, so height does not count. For example, (0, 0, 0) and (0.6, 3,
        // 0.8) are exactly 1.0 apart and count as arrived.
        diff.y = 0;
        float tmp = Vector3.Magnitude(diff - cur);
        if (tmp <= 1.0f)
        {
            OnAttack();
        }
        else
        {
            transform.LookAt(targetPoint.position);
            cachedTransform.Translate(cachedTransform.forward * Time.deltaTime * speed, Space.World);
        }
    }

    void OnAttack()
    {
        // The effect goes to FactoryManager.me.enemy, not to the target field, which is used only
        // for steering. effectNo % 10000 keeps the last four digits, so 109110521 gives 521.
        FactoryManager.me.enemy.OnDamagedEffect(player.unit.data.baseCharNo, effectNo%10000);
        if (last)
        {
            // On the last hit, damage types other than these three play no reaction.
            switch (skill.info.damageType)
            {
                case SkillDamage.attacked:
                    // Random.Range with int bounds excludes the maximum, so this passes 0 or 1.
                    FactoryManager.me.enemy.Damaged(Random.Range(0, 2));
                    break;
                case SkillDamage.attacked_strong:
                    FactoryManager.me.enemy.Damaged(2);
                    break;
                case SkillDamage.attacked_super:
                    FactoryManager.me.enemy.Knockdown();
                    break;
            }
        }
        else
        {
            FactoryManager.me.enemy.Damaged(Random.Range(0, 2));
        }
        Release();
    }

    void Release()
    {
        Object.Destroy(cachedTransform.gameObject);
    }
}
