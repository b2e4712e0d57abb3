using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dropped box: its icon, name and the time it takes to open.
/// </summary>
public class UIBoxReward : MonoBehaviour
{
	public Image icon;
	public TextMeshProUGUI boxName;
	public TextMeshProUGUI time;

	BoxItem m_box;
	public BoxItem box
	{
		get { return m_box; }
		set
		{
			m_box = value;
			ItemData data = value.data;
			if (data == null)
				return;
			Galrarel.ImagePool.GetSprite(icon, "s/icon/item_s", data.icon);
			boxName.text = data.displayName;
			time.text = ReefUtil.GetTimeString(value.detail == null ? 0 : value.detail.time);
		}
	}
}
