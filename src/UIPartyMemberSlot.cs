using UnityEngine;

/// <summary>
/// A seat of the party: a hero cell that can be locked (the party is not open yet) and bounces
/// when tapped.
/// </summary>
public class UIPartyMemberSlot : UICharacterSlot
{
	public GameObject lockMark;
	public float bounce = 0.9f;
	public float time = 0.1f;

	bool m_isLock;
	public bool isLock
	{
		get { return m_isLock; }
		set
		{
			m_isLock = value;
			Show(lockMark, value);
		}
	}

	public void OnClickEffect()
	{
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one;
		LeanTween.scale(gameObject, Vector3.one * bounce, time * 0.5f).setLoopPingPong(1);
	}
}
