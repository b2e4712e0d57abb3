/// <summary>
/// The area rows of area_info.txt by area number, built once on the first read of sheet.
/// </summary>
public class AreaSheet : Galrarel.DataBox<string, AreaData> {
	private static AreaSheet _this;

	private AreaSheet() : base("area_info.txt") {
		AreaSheet._this = this;
	}

	public static AreaSheet sheet {
		get {
			if (AreaSheet._this == null)
				AreaSheet._this = new AreaSheet();
			return AreaSheet._this;
		}
	}
}
