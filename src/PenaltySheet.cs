/// <summary>
/// Single shared table of penalty_info.txt rows keyed by their string number, created the first
/// time sheet is read.
/// </summary>
public class PenaltySheet : Galrarel.DataBox<string, PenaltyData> {
	private static PenaltySheet _this;

	private PenaltySheet() : base("penalty_info.txt") {
		PenaltySheet._this = this;
	}

	public static PenaltySheet sheet {
		get {
			if (PenaltySheet._this == null)
				PenaltySheet._this = new PenaltySheet();
			return PenaltySheet._this;
		}
	}
}
