/// <summary>
/// EffectData rows of effect_info.txt, keyed by character number; the one instance is made when
/// sheet is first read.
/// </summary>
public class EffectSheet : Galrarel.DataList<string, EffectData> {
	private static EffectSheet _this;

	private EffectSheet() : base("effect_info.txt") {
		EffectSheet._this = this;
	}

	public static EffectSheet sheet {
		get {
			if (EffectSheet._this == null)
				EffectSheet._this = new EffectSheet();
			return EffectSheet._this;
		}
	}
}
