/// <summary>
/// Where an expedition stands: offered on the list, under way, over (reward not yet taken), or
/// rewarded.
/// </summary>
public enum ExpeditionState
{
	OnList,
	Progress,
	End,
	Reward,
}

/// <summary>
/// One expedition: a mission from ExpeditionSheet, either offered on the list or under way with
/// the expedition party expedition_no from s_dtm to e_dtm on the server clock.
/// </summary>
public class Expedition
{
	public ExpeditionData data { get; private set; }
	public int expedition_no = -1;
	public int s_dtm;
	public int e_dtm;
	public bool rewarded;

	public Expedition(ExpeditionData data)
	{
		this.data = data;
	}

	public Expedition(ExpeditionResponse r)
	{
		data = FindMission(r.mission_no);
		Set(r);
	}

	public void Set(ExpeditionResponse r)
	{
		expedition_no = r.expedition_no;
		s_dtm = r.s_dtm;
		e_dtm = r.e_dtm;
	}

	/// <summary>
	/// The sheet row of the mission, or null.
	/// </summary>
	public static ExpeditionData FindMission(string mission_no)
	{
		foreach (ExpeditionData d in ExpeditionSheet.sheet.GetAllItems())
		{
			if (d.mission_no == mission_no) return d;
		}
		return null;
	}

	public bool isDoing { get { return s_dtm > 0; } }

	public ExpeditionState state
	{
		get
		{
			if (!isDoing) return ExpeditionState.OnList;
			if (rewarded) return ExpeditionState.Reward;
			return RealTime.second < e_dtm ? ExpeditionState.Progress : ExpeditionState.End;
		}
	}

	/// <summary>
	/// Seconds left: the mission's whole time while offered, 0 once over.
	/// </summary>
	public float leftTime
	{
		get
		{
			if (!isDoing) return data == null ? 0f : data.time;
			long left = e_dtm - RealTime.second;
			return left > 0 ? left : 0f;
		}
	}
}
