/// <summary>
/// One level of the exp curve. exp and char_exp are the total exp a player and a hero need to
/// reach the level; max_ap and max_soulpiece are the player's caps at that level.
/// </summary>
public class ExpData : Galrarel.IBaseData<int> {
	private int _lv;
	public int exp;
	public int char_exp;
	public int max_ap;
	public int max_soulpiece;

	public string[] items {
		set {
			int idx = 0;
			_lv = int.Parse(value[idx++]);
			exp = int.Parse(value[idx++]);
			char_exp = int.Parse(value[idx++]);
			max_ap = int.Parse(value[idx++]);
			max_soulpiece = int.Parse(value[idx++]);
		}
	}

	public int no {
		get { return _lv; }
	}
}
