/// <summary>
/// Single shared table of player_lvup.txt rows keyed by player level, created the first time sheet
/// is read.
/// </summary>
public class PlayerLvUpSheet : Galrarel.DataBox<int, PlayerLvUpData> {
	private static PlayerLvUpSheet _this;

	private PlayerLvUpSheet() : base("player_lvup.txt") {
		PlayerLvUpSheet._this = this;
	}

	public static PlayerLvUpSheet sheet {
		get {
			if (PlayerLvUpSheet._this == null)
				PlayerLvUpSheet._this = new PlayerLvUpSheet();
			return PlayerLvUpSheet._this;
		}
	}
}
