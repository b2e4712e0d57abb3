using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A day of the month's login stamps: the day, the item it gives with its count, the stamp once
/// taken (isChecked), and the glow while today's reward is being handed out.
/// </summary>
public class UILoginStampSlot : UISlot
{
	public TextMeshProUGUI dayText;
	public Image icon;
	public TextMeshProUGUI count;
	public GameObject stamp;
	public GameObject effect;

	public LoginStampResponse stampData { get; private set; }

	public void SetStamp(LoginStampResponse r)
	{
		stampData = r;
		dayText.text = r.day.ToString();
		ItemData data = ItemSheet.sheet.GetItem(r.item_no);
		SetIcon(icon, "s/icon/item_s", data == null ? null : data.icon);
		SetText(count, string.Format("x{0:#,0}", r.item_cnt));
	}

	bool m_isChecked;
	public bool isChecked
	{
		get { return m_isChecked; }
		set
		{
			m_isChecked = value;
			stamp.SetActive(value);
		}
	}

	public void SetActiveEffect(bool active)
	{
		effect.SetActive(active);
	}
}
