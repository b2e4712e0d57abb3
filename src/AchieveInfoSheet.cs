/// <summary>
/// The achievement rows of achieve_info.txt by number; sheet builds one instance on first read, and
/// the constructor stores it.
/// </summary>
public class AchieveInfoSheet : Galrarel.DataBox<int, AchieveInfoData> {
	private static AchieveInfoSheet _this;

	private AchieveInfoSheet() : base("achieve_info.txt") {
		AchieveInfoSheet._this = this;
	}

	public static AchieveInfoSheet sheet {
		get {
			if (AchieveInfoSheet._this == null)
				AchieveInfoSheet._this = new AchieveInfoSheet();
			return AchieveInfoSheet._this;
		}
	}
}
