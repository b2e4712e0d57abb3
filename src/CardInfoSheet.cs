/// <summary>
/// The CardInfoData table over card_info.txt, keyed by card number; sheet creates it on first read
/// and returns that instance afterwards.
/// </summary>
public class CardInfoSheet : Galrarel.DataBox<string, CardInfoData> {
	private static CardInfoSheet _this;

	private CardInfoSheet() : base("card_info.txt") {
		CardInfoSheet._this = this;
	}

	public static CardInfoSheet sheet {
		get {
			if (CardInfoSheet._this == null)
				CardInfoSheet._this = new CardInfoSheet();
			return CardInfoSheet._this;
		}
	}
}
