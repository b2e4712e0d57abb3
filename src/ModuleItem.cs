using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The inventory's detail panel for the item picked in the list: name, count and description.
/// </summary>
[Version("v4")]
public class ModuleItem : ModuleBase
{
	public GameObject contents;
	public TextMeshProUGUI itemName;
	public TextMeshProUGUI count;
	public TextMeshProUGUI desc;

	Item m_item;

	public Item item
	{
		get { return m_item; }
		set
		{
			m_item = value;
			if (gameObject.activeInHierarchy) UpdateModule();
		}
	}

	protected override void UpdateModule()
	{
		if (contents != null) contents.SetActive(item != null);
		if (empty != null) empty.SetActive(item == null);
		if (item == null) return;

		itemName.text = item.displayName;
		count.text = string.Format("{0:#,0}", item.cnt);
		desc.text = GameString.GetDesc("item", item.no);
	}
}
