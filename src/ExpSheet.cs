/// <summary>
/// Level rows of exp_info.txt keyed by level; sheet creates the single instance on first use.
/// </summary>
public class ExpSheet : Galrarel.DataBox<int, ExpData> {
	private static ExpSheet _this;

	private ExpSheet() : base("exp_info.txt") {
		ExpSheet._this = this;
	}

	public static ExpSheet sheet {
		get {
			if (ExpSheet._this == null)
				ExpSheet._this = new ExpSheet();
			return ExpSheet._this;
		}
	}
}
