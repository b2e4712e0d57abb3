/// <summary>
/// One condition (the effect behind an option): dialog is the key part of the line a hero says
/// when it takes effect; the texts come from the "condition" strings.
/// </summary>
public class ConditionData : Galrarel.IBaseData<int> {
	private int _no;
	public string dialog;

	public string[] items {
		set {
			int idx = 0;
			_no = int.Parse(value[idx++]);
			dialog = value[idx++];
		}
	}

	public int no {
		get { return _no; }
	}

	public string displayName {
		get { return Galrarel.GameString.GetName("condition", no); }
	}

	public string displayDesc {
		get { return Galrarel.GameString.GetDesc("condition", no); }
	}

	public string displayLabel {
		get { return Galrarel.GameString.Get("condition", "label", no); }
	}
}
