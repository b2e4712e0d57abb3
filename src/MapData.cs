/// <summary>
/// One map: the scene (res) and the asset bundle that holds it.
/// </summary>
public class MapData : Galrarel.IBaseData<int> {
	private int _no;
	public string bundle;
	public string res;

	public string[] items {
		set {
			int idx = 0;
			_no = int.Parse(value[idx++]);
			bundle = value[idx++];
			res = value[idx++];
		}
	}

	public int no {
		get { return _no; }
	}
}
