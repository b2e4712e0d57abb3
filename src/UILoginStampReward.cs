using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel that hands out today's stamp reward: the item and its count.
/// </summary>
public class UILoginStampReward : MonoBehaviour
{
	public Image icon;
	public TextMeshProUGUI itemName;
	public TextMeshProUGUI count;

	public void SetRewardItem(UILoginStampSlot slot)
	{
		LoginStampResponse r = slot.stampData;
		ItemData data = ItemSheet.sheet.GetItem(r.item_no);
		if (data != null)
		{
			Galrarel.ImagePool.GetSprite(icon, "s/icon/item_s", data.icon);
			itemName.text = data.displayName;
		}
		count.text = string.Format("x{0:#,0}", r.item_cnt);
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}
}
