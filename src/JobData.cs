/// <summary>
/// One job: its icon; keyed by the job's flag value.
/// </summary>
public class JobData : Galrarel.IBaseData<int> {
	public JobType job;
	public string icon;

	public string[] items {
		set {
			int idx = 0;
			job = (JobType)int.Parse(value[idx++]);
			icon = value[idx++];
		}
	}

	public int no {
		get { return (int)job; }
	}
}
