/// <summary>
/// Single shared table of option_info.txt rows keyed by option number, created the first time sheet
/// is read.
/// </summary>
public class OptionSheet : Galrarel.DataBox<int, OptionData> {
	private static OptionSheet _this;

	private OptionSheet() : base("option_info.txt") {
		OptionSheet._this = this;
	}

	public static OptionSheet sheet {
		get {
			if (OptionSheet._this == null)
				OptionSheet._this = new OptionSheet();
			return OptionSheet._this;
		}
	}
}
