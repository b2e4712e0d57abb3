using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A rune socket (a hero's rune tab) or a rune to make (the rune make popup): empty, holding a
/// rune (ON) or picked (SELECT), or locked while the hero's rank opens fewer sockets.
/// </summary>
public class UIRuneSlot : UISlot
{
	public enum RuneSlotState { EMPTY, ON, SELECT }

	public Image icon;
	public TextMeshProUGUI runeName;
	public GameObject lockMark;
	public GameObject effect;
	public float effectTime = 0.5f;

	public int _index;

	RuneSlotState m_state;
	ItemData m_data;
	RuneItem m_item;
	bool m_isLock;

	public RuneSlotState slotState
	{
		get { return m_state; }
		set
		{
			m_state = value;
			selected = value == RuneSlotState.SELECT;
			icon.gameObject.SetActive(value != RuneSlotState.EMPTY);
		}
	}

	/// <summary>
	/// What the socket shows: the rune's sheet row.
	/// </summary>
	public ItemData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			SetIcon(icon, "s/icon/item_s", value == null ? null : value.icon);
			SetText(runeName, value == null ? null : value.displayName);
		}
	}

	public RuneItem item
	{
		get { return m_item; }
		set
		{
			m_item = value;
			data = value == null ? null : value.data;
		}
	}

	public bool isLock
	{
		get { return m_isLock; }
		set
		{
			m_isLock = value;
			Show(lockMark, value);
		}
	}

	/// <summary>
	/// The flash when a rune has been made for this slot.
	/// </summary>
	public void OnEffect()
	{
		Flash(effect, effectTime);
	}
}
