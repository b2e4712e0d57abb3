using UnityEngine;

/// <summary>
/// A lit/unlit switch the popups set by code. The on and off objects show the state; listeners
/// hear only real changes.
/// </summary>
public class UIToggle : MonoBehaviour
{
	[System.Serializable] public class ToggleEvent : UnityEngine.Events.UnityEvent<bool> { }

	public GameObject on;
	public GameObject off;
	public ToggleEvent onValueChanged;

	bool m_isOn;
	public bool isOn
	{
		get { return m_isOn; }
		set
		{
			bool changed = m_isOn != value;
			m_isOn = value;
			Refresh();
			if (changed && onValueChanged != null)
				onValueChanged.Invoke(value);
		}
	}

	protected virtual void Refresh()
	{
		if (on != null) on.SetActive(m_isOn);
		if (off != null) off.SetActive(!m_isOn);
	}
}
