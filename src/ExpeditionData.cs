/// <summary>
/// One expedition: the mission it sends on, its rank, the ap it costs, the seconds it takes, the
/// exp each member gains, and the limits on members (0 for none): rare, rank, element and job.
/// </summary>
public class ExpeditionData : Galrarel.IBaseData<int> {
	private int expedition_no;
	public string mission_no;
	public int mission_rank;
	public int ap;
	public int time;
	public int c_exp;
	public int limit_rare;
	public int limit_rank;
	public int limit_ele;
	public int limit_job;

	public string[] items {
		set {
			int idx = 0;
			expedition_no = int.Parse(value[idx++]);
			mission_no = value[idx++];
			mission_rank = int.Parse(value[idx++]);
			ap = int.Parse(value[idx++]);
			time = int.Parse(value[idx++]);
			c_exp = int.Parse(value[idx++]);
			limit_rare = int.Parse(value[idx++]);
			limit_rank = int.Parse(value[idx++]);
			limit_ele = int.Parse(value[idx++]);
			limit_job = int.Parse(value[idx++]);
		}
	}

	public int no {
		get { return expedition_no; }
	}
}
