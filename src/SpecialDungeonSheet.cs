/// <summary>
/// Lazily created singleton table read from specialdungeon_info.txt. GetData builds its lookup key
/// by joining dungeon number and difficulty with an underscore, so "7" and 2 look up "7_2".
/// </summary>
public class SpecialDungeonSheet : Galrarel.DataBox<string, SpecialDungeonData> {
	private static SpecialDungeonSheet _this;
	private SpecialDungeonSheet() : base("specialdungeon_info.txt") {
		SpecialDungeonSheet._this = this;
	}

	public static SpecialDungeonSheet sheet {
		get {
			if (SpecialDungeonSheet._this == null)
				SpecialDungeonSheet._this = new SpecialDungeonSheet();
			return SpecialDungeonSheet._this;
		}
	}

	public SpecialDungeonData GetData(string dno, int difficulty) {
		string key = string.Format("{0}_{1}", dno, difficulty);
		return GetItem(key);
	}
}
