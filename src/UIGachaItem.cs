using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A way to buy a gacha, as the shop prefab sets it up: the gacha number, what it costs (money
/// type and value, or the item use_item_no it uses up) and the box kinds it drops (boxNos by
/// type). The shop's answer (AddResponse) fills in the heroes it offers and its description
/// image.
/// </summary>
public class UIGachaItem : UISlot
{
	public int gachaNo;
	public MoneyType priceType;
	public int priceValue;
	public string use_item_no;
	public int type;
	public string[] boxNos;
	public TextMeshProUGUI price;

	public List<string> chars { get; private set; }
	public string descImg { get; private set; }
	public bool onSale { get; private set; }

	public string GetBoxNo(int type)
	{
		return boxNos != null && type >= 0 && type < boxNos.Length ? boxNos[type] : null;
	}

	public void SetSale(List<string> chars, string descImg)
	{
		this.chars = chars;
		this.descImg = descImg;
		onSale = true;
		if (price != null) price.text = string.Format("{0:#,0}", priceValue);
	}

	/// <summary>
	/// The way's buy button: the scene above it draws with its box and effect.
	/// </summary>
	public void OnClickBuy()
	{
		var scene = GetComponentInParent<GachaScene>();
		scene.StartGacha(scene.boxIdx, scene.effIdx, this);
	}

	/// <summary>
	/// Paid with gold or titan rather than with an item.
	/// </summary>
	public bool isPaid
	{
		get { return priceType == MoneyType.TITAN || priceType == MoneyType.GOLD; }
	}
}
