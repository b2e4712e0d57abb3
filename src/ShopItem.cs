/// <summary>
/// A goods of a shop, as the shop's item list gives it (ShopItemResponse): bought with
/// SetBuyItem for e_val of money_type each.
/// </summary>
public class ShopItem
{
	public ShopItemResponse response { get; private set; }

	public ShopItem(ShopItemResponse response)
	{
		this.response = response;
	}
}
