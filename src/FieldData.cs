/// <summary>
/// One field of a world: open names the open-limit group that must be met to enter it.
/// </summary>
public class FieldData : Galrarel.IBaseData<string> {
	private string _no;
	public string worldNo;
	public string open;
	public string image;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			worldNo = value[idx++];
			open = value[idx++];
			image = value[idx++];
		}
	}

	public string no {
		get { return _no; }
	}

	/// <summary>
	/// The field's place in its world: the last two digits of no, as in WorldData.
	/// </summary>
	public int idx {
		get { return int.Parse(no) % 100; }
	}

	public string displayName {
		get { return Galrarel.GameString.GetName("field", no); }
	}
}
