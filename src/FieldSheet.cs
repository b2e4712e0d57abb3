/// <summary>
/// Field rows of field_info.txt keyed by field number string; sheet builds the single instance on
/// first access.
/// </summary>
public class FieldSheet : Galrarel.DataBox<string, FieldData> {
	private static FieldSheet _this;

	private FieldSheet() : base("field_info.txt") {
		FieldSheet._this = this;
	}

	public static FieldSheet sheet {
		get {
			if (FieldSheet._this == null)
				FieldSheet._this = new FieldSheet();
			return FieldSheet._this;
		}
	}
}
