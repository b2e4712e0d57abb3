/// <summary>
/// Shared table of ConditionData rows keyed by their int no, made over condition_info.txt on the
/// first read of sheet.
/// </summary>
public class ConditionSheet : Galrarel.DataBox<int, ConditionData> {
	private static ConditionSheet _this;

	private ConditionSheet() : base("condition_info.txt") {
		ConditionSheet._this = this;
	}

	public static ConditionSheet sheet {
		get {
			if (ConditionSheet._this == null)
				ConditionSheet._this = new ConditionSheet();
			return ConditionSheet._this;
		}
	}
}
