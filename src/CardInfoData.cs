/// <summary>
/// A core card (an item) and the hero it brings; char_no "0" for a card that brings none.
/// </summary>
public class CardInfoData : Galrarel.IBaseData<string> {
	public string card_no;
	public string char_no;

	public string[] items {
		set {
			int idx = 0;
			card_no = value[idx++];
			char_no = value[idx++];
		}
	}

	public string no {
		get { return card_no; }
	}
}
