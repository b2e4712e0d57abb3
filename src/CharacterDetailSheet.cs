/// <summary>
/// Shared table of CharacterDetailData rows keyed by string, made over character_detail.txt on the
/// first read of sheet and reused afterwards.
/// </summary>
public class CharacterDetailSheet : Galrarel.DataBox<string, CharacterDetailData> {
	private static CharacterDetailSheet _this;

	private CharacterDetailSheet() : base("character_detail.txt") {
		CharacterDetailSheet._this = this;
	}

	public static CharacterDetailSheet sheet {
		get {
			if (CharacterDetailSheet._this == null)
				CharacterDetailSheet._this = new CharacterDetailSheet();
			return CharacterDetailSheet._this;
		}
	}
}
