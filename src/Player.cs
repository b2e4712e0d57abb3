using UnityEngine;

/// <summary>
/// A character model as the previews and the test benches show it: the Animator on the model, the
/// body (the model's first child, under which the bones are found), its model variants and the
/// illustration effect.
/// Animator states follow ViewerCharacter's numbering (2 idle/walk, 4 item, 5 win, 6 lose).
/// </summary>
[Version("v4")]
public class Player : MonoBehaviour
{
	public GameObject illustEffect;

	Animator m_animator;
	Transform m_body;
	ModelSelector m_selector;

	public Animator animator
	{
		get
		{
			if (m_animator == null) m_animator = GetComponent<Animator>();
			// A model bundle's blank placeholder carries none; the bench's buttons play on one of its own.
			if (m_animator == null) m_animator = gameObject.AddComponent<Animator>();
			return m_animator;
		}
	}

	protected Transform body
	{
		get
		{
			if (m_body == null) m_body = transform.childCount > 0 ? transform.GetChild(0) : transform;
			return m_body;
		}
	}

	/// <summary>
	/// The model variants under the body; a model without variants gets an empty selector.
	/// </summary>
	protected ModelSelector selector
	{
		get
		{
			if (m_selector == null) m_selector = GetComponentInChildren<ModelSelector>();
			if (m_selector == null) m_selector = gameObject.AddComponent<ModelSelector>();
			return m_selector;
		}
	}

	/// <summary>
	/// A tap on the shown character: it answers with its win pose.
	/// </summary>
	public void OnClickAction()
	{
		if (animator == null) return;
		animator.SetInteger("State", 5);
	}
}
