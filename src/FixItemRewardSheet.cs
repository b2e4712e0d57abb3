/// <summary>
/// Fixed reward rows of fix_item_reward.txt keyed by reward number, each up to three items; sheet
/// creates the shared instance when first read.
/// </summary>
public class FixItemRewardSheet : Galrarel.DataBox<string, FixItemRewardData> {
	private static FixItemRewardSheet _this;

	private FixItemRewardSheet() : base("fix_item_reward.txt") {
		FixItemRewardSheet._this = this;
	}

	public static FixItemRewardSheet sheet {
		get {
			if (FixItemRewardSheet._this == null)
				FixItemRewardSheet._this = new FixItemRewardSheet();
			return FixItemRewardSheet._this;
		}
	}
}
