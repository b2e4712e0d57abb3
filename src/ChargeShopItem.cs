/// <summary>
/// A goods of a charge shop (PopupChargeShop): the item bought by item_no, at e_val in
/// money_type each, and the player's stack of it that "use" spends.
/// </summary>
public class ChargeShopItem
{
	public ChargeItemResponse response { get; private set; }

	public ChargeShopItem(ChargeItemResponse response)
	{
		this.response = response;
	}

	public string item_no { get { return response.item_no; } }

	/// <summary>
	/// The player's stack of the item, or null when none is held.
	/// </summary>
	public Item item { get { return Reef.user.inventory.FindItem(item_no); } }
}
