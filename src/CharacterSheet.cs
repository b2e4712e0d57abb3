/// <summary>
/// Shared table of CharacterData rows keyed by their string no, made over character_info.txt on the
/// first read of sheet.
/// </summary>
public class CharacterSheet : Galrarel.DataBox<string, CharacterData> {
	private static CharacterSheet _this;

	private CharacterSheet() : base("character_info.txt") {
		CharacterSheet._this = this;
	}

	public static CharacterSheet sheet {
		get {
			if (CharacterSheet._this == null)
				CharacterSheet._this = new CharacterSheet();
			return CharacterSheet._this;
		}
	}
}
