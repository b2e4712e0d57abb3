using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slot of the battle pocket: the battle item in it with its count, or empty, or locked while
/// the lab opens fewer slots. slot is the pocket's slot it shows, slotNo its number.
/// </summary>
public class UIPocketSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI count;
	public GameObject lockMark;
	public GameObject effect;
	public float effectTime = 0.5f;

	public ItemPocketSlot slot { get; private set; }
	public int slotNo { get; private set; }
	public bool loaded { get { return slot != null; } }

	public void Init(ItemPocket pocket, int slotNo)
	{
		this.slotNo = slotNo;
		slot = pocket.GetSlot(slotNo);
		BattleItem item = slot.item;
		SetIcon(icon, "s/icon/item_s", item == null || item.data == null ? null : item.data.icon);
		SetText(count, item == null ? null : ((int)slot.count).ToString());
		Show(lockMark, slot.isLock);
	}

	/// <summary>
	/// The flash when an item goes into the slot.
	/// </summary>
	public void SetEffect()
	{
		Flash(effect, effectTime);
	}
}
