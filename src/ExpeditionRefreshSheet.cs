/// <summary>
/// Renewal cost rows of expedition_refresh.txt, keyed by expedition lab level; sheet creates the
/// one shared instance the first time it is read.
/// </summary>
public class ExpeditionRefreshSheet : Galrarel.DataBox<int, ExpeditionRefreshData> {
	private static ExpeditionRefreshSheet _this;

	private ExpeditionRefreshSheet() : base("expedition_refresh.txt") {
		ExpeditionRefreshSheet._this = this;
	}

	public static ExpeditionRefreshSheet sheet {
		get {
			if (ExpeditionRefreshSheet._this == null)
				ExpeditionRefreshSheet._this = new ExpeditionRefreshSheet();
			return ExpeditionRefreshSheet._this;
		}
	}
}
