/// <summary>
/// The BoxItemData table over box_item_info.txt; the first read of sheet creates the single
/// instance that every later read returns.
/// </summary>
public class BoxItemSheet : Galrarel.DataBox<string, BoxItemData> {
	private static BoxItemSheet _this;

	private BoxItemSheet() : base("box_item_info.txt") {
		BoxItemSheet._this = this;
	}

	public static BoxItemSheet sheet {
		get {
			if (BoxItemSheet._this == null)
				BoxItemSheet._this = new BoxItemSheet();
			return BoxItemSheet._this;
		}
	}
}
