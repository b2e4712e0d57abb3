using UnityEngine;

/// <summary>
/// A tab toggle with a "new" badge, lit while its tab holds unseen entries.
/// </summary>
public class UIToggleWithNew : UIToggle
{
	public GameObject newMark;

	bool m_isNew;
	public bool isNew
	{
		get { return m_isNew; }
		set
		{
			m_isNew = value;
			if (newMark != null) newMark.SetActive(value);
		}
	}
}
