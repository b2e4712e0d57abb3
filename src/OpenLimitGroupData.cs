/// <summary>
/// One condition of an open-limit group: type says what is needed and values what for it, e.g.
/// Level with values[0] "10", AreaClear with an area number, Character with a hero number.
/// A group is open when all its rows are met.
/// </summary>
public class OpenLimitGroupData : Galrarel.IBaseData<string> {
	private string gno;
	public OpenLimitType type;
	public string[] values;

	public string[] items {
		set {
			int idx = 0;
			gno = value[idx++];
			type = (OpenLimitType)int.Parse(value[idx++]);
			values = new string[] { value[idx++], value[idx++] };
		}
	}

	public string no {
		get { return gno; }
	}
}
