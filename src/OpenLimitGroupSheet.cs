/*
 * Holds the rows of open_limit_group.txt, loaded by the DataList base, and after Init keeps them
 * grouped by group number so that GetLimits can turn one group's rows into OpenLimit objects. The
 * sheet property creates the single instance on first use. Until Init has run, groups is empty, so
 * every lookup returns an empty list.
 */
using System.Collections.Generic;

public class OpenLimitGroupSheet : Galrarel.DataList<string, OpenLimitGroupData> {
	private static OpenLimitGroupSheet _this;
	private Dictionary<string, List<OpenLimitGroupData>> groups = new Dictionary<string, List<OpenLimitGroupData>>();

	private OpenLimitGroupSheet() : base("open_limit_group.txt") {
		OpenLimitGroupSheet._this = this;
	}

	public static OpenLimitGroupSheet sheet {
		get {
			if (OpenLimitGroupSheet._this == null)
				OpenLimitGroupSheet._this = new OpenLimitGroupSheet();
			return OpenLimitGroupSheet._this;
		}
	}

	public override void Init() {
		// Rebuilt from scratch so that a second Init does not add each row twice.
		groups = new Dictionary<string, List<OpenLimitGroupData>>();
		foreach (OpenLimitGroupData data in GetAllItems()) {
			if (!groups.ContainsKey(data.no))
				groups.Add(data.no, new List<OpenLimitGroupData>());
			groups[data.no].Add(data);
		}
	}

	/// <summary>
	/// The limits of the group as OpenLimit objects; none for an unknown group (such as "0").
	/// </summary>
	public List<OpenLimit> GetLimits(string gno) {
		List<OpenLimit> limits = new List<OpenLimit>();
		if (gno != null && groups.ContainsKey(gno)) {
			foreach (OpenLimitGroupData data in groups[gno])
				limits.Add(OpenLimit.GetOpenLimit(data));
		}
		return limits;
	}
}
