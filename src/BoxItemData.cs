using System.Globalization;

/// <summary>
/// A reward box (an item): time is the seconds it takes to open, e_val the titans that open it
/// at once, and gacha_no_N with rate_N what it may hold (0 for an unused slot).
/// </summary>
public class BoxItemData : Galrarel.IBaseData<string> {
	private string _no;
	public int time;
	public int e_val;
	public int gacha_no_1;
	public float rate_1;
	public int gacha_no_2;
	public float rate_2;
	public int gacha_no_3;
	public float rate_3;
	public int gacha_no_4;
	public float rate_4;
	public int gacha_no_5;
	public float rate_5;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			time = int.Parse(value[idx++]);
			e_val = int.Parse(value[idx++]);
			gacha_no_1 = int.Parse(value[idx++]);
			rate_1 = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			gacha_no_2 = int.Parse(value[idx++]);
			rate_2 = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			gacha_no_3 = int.Parse(value[idx++]);
			rate_3 = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			gacha_no_4 = int.Parse(value[idx++]);
			rate_4 = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			gacha_no_5 = int.Parse(value[idx++]);
			rate_5 = float.Parse(value[idx++], CultureInfo.InvariantCulture);
		}
	}

	public string no {
		get { return _no; }
	}
}
