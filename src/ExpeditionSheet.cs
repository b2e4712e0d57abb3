/// <summary>
/// Expedition rows of expedition_info.txt keyed by expedition number; Expedition.FindMission scans
/// them by mission_no instead. sheet makes it lazily.
/// </summary>
public class ExpeditionSheet : Galrarel.DataBox<int, ExpeditionData> {
	private static ExpeditionSheet _this;

	private ExpeditionSheet() : base("expedition_info.txt") {
		ExpeditionSheet._this = this;
	}

	public static ExpeditionSheet sheet {
		get {
			if (ExpeditionSheet._this == null)
				ExpeditionSheet._this = new ExpeditionSheet();
			return ExpeditionSheet._this;
		}
	}
}
