/// <summary>
/// A goods of the special shop (SpecialShopItemResponse): bought once with SetBuySpecialItem for
/// e_val of money_type.
/// </summary>
public class SpecialShopItem
{
	public SpecialShopItemResponse response { get; private set; }

	public SpecialShopItem(SpecialShopItemResponse response)
	{
		this.response = response;
	}
}
