/// <summary>
/// One training slot (idx 1 to 3): the hero training in it from s_dtm to e_dtm on the server
/// clock, by the TrainingSheet row of the hero's enhance level. Exp accrues with the time spent.
/// </summary>
public class TrainingItem
{
	public int idx { get; private set; }
	public string char_no = "0";
	public int s_dtm;
	public int e_dtm;

	public TrainingItem(int idx)
	{
		this.idx = idx;
	}

	public void Set(TrainingResponse r)
	{
		char_no = r.char_no;
		s_dtm = r.s_dtm;
		e_dtm = r.e_dtm;
	}

	public Character character { get { return Reef.user.characters[char_no]; } }
	public bool isEmpty { get { return character == null; } }
	public TrainingData data { get { return isEmpty ? null : TrainingSheet.sheet.GetItem(character.enhance); } }

	public bool isEnd { get { return !isEmpty && RealTime.second >= e_dtm; } }

	/// <summary>
	/// Seconds left, 0 once over.
	/// </summary>
	public int remainTime { get { return isEmpty ? 0 : System.Math.Max(0, e_dtm - RealTime.second); } }

	float progress
	{
		get
		{
			if (isEmpty || e_dtm <= s_dtm) return isEnd ? 1f : 0f;
			return UnityEngine.Mathf.Clamp01((float)(RealTime.second - s_dtm) / (e_dtm - s_dtm));
		}
	}

	/// <summary>
	/// Ending early is worth it once some exp has been earned.
	/// </summary>
	public bool canEnd { get { return currentExp > 0; } }

	/// <summary>
	/// The exp earned so far: the sheet's exp for the share of the time spent, rounded down.
	/// </summary>
	public int currentExp { get { return data == null ? 0 : (int)(data.exp * progress); } }
}
