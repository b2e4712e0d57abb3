using UnityEngine;

/// <summary>
/// A character model shown outside battle (previews, the factory bench): its animator, the body
/// its bones hang under, the illustration effect of its skill cut-in and the selector of its
/// model variant. A tap plays its action pose.
/// </summary>
public class Player : MonoBehaviour
{
    public Animator animator;
    public Transform body;
    public GameObject illustEffect;
    public ModelSelector selector;

    protected virtual void Awake()
    {
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if (animator == null)
        {
            animator = gameObject.AddComponent<Animator>();
        }
        if (body == null)
        {
            body = transform.childCount > 0 ? transform.GetChild(0) : transform;
        }
        if (selector == null)
        {
            GameObject go = new GameObject("selector");
            go.transform.SetParent(transform, false);
            selector = go.AddComponent<ModelSelector>();
        }
    }

    public void OnClickAction()
    {
        animator.SetInteger("State", (int)AniNo.Win);
    }
}
