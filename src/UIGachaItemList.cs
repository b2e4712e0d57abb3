using System.Collections.Generic;
using UnityEngine;

namespace Protocols
{
	/// <summary>
	/// The gacha shop's offers: the ways to buy set up under this list, of which those whose gacha
	/// the shop answered with are on sale and shown, in order of gacha number, item-paid ways first.
	/// A tap reports OnSelectGacha(item) to the scene.
	/// </summary>
	public class UIGachaItemList : UIList
	{
		List<UIGachaItem> onSale = new List<UIGachaItem>();

		UIGachaItem[] all { get { return GetComponentsInChildren<UIGachaItem>(true); } }

		public void AddResponse(GShopInfoResponse response, List<string> chars, string descImg)
		{
			foreach (var item in all)
				if (item.gachaNo == response.gacha_id && !onSale.Contains(item))
				{
					item.SetSale(chars, descImg);
					item.onClick = s => Report(s, "OnSelectGacha");
					onSale.Add(item);
				}
		}

		public void SortGachaList()
		{
			foreach (var item in all)
				item.gameObject.SetActive(onSale.Contains(item));
			StableSort(onSale, (a, b) => {
				int c = a.gachaNo.CompareTo(b.gachaNo);
				return c != 0 ? c : a.isPaid.CompareTo(b.isPaid);
			});
			for (int i = 0; i < onSale.Count; i++)
				onSale[i].transform.SetSiblingIndex(i);
			loaded = true;
		}

		public UIGachaItem GetDefaultItem()
		{
			return onSale.Count > 0 ? onSale[0] : null;
		}

		/// <summary>
		/// The way to buy the same gacha with money, for when the item it uses has run out.
		/// </summary>
		public UIGachaItem GetNotFreeItem(int gachaNo)
		{
			return onSale.Find(i => i.gachaNo == gachaNo && i.isPaid);
		}

		public void SetSelectedItem(UIGachaItem selected)
		{
			foreach (var item in onSale)
				item.selected = item == selected;
		}
	}
}
