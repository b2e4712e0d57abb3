using System.Globalization;

/// <summary>
/// A penalty a tower floor or week dungeon puts on the party: the Penalty_ option type with its
/// value, for turn turns (0 for the whole battle).
/// </summary>
public class PenaltyData : Galrarel.IBaseData<string> {
	private string _no;
	public PenaltyType type;
	public float val;
	public int turn;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			type = (PenaltyType)int.Parse(value[idx++]);
			val = float.Parse(value[idx++], CultureInfo.InvariantCulture);
			turn = int.Parse(value[idx++]);
		}
	}

	public string no {
		get { return _no; }
	}
}
