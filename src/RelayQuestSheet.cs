/// <summary>
/// Lazily creates one shared instance of the relay quest table, read from relay_quest.txt, which
/// sheet always returns.
/// </summary>
public class RelayQuestSheet : Galrarel.DataBox<int, RelayQuestData> {
	private static RelayQuestSheet _this;

	private RelayQuestSheet() : base("relay_quest.txt") {
		RelayQuestSheet._this = this;
	}

	public static RelayQuestSheet sheet {
		get {
			if (RelayQuestSheet._this == null)
				RelayQuestSheet._this = new RelayQuestSheet();
			return RelayQuestSheet._this;
		}
	}
}
