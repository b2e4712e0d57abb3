/// <summary>
/// Loads the job table from job_info.txt once, on first use of sheet, keyed by each job's flag
/// value.
/// </summary>
public class JobSheet : Galrarel.DataBox<int, JobData> {
	private static JobSheet _this;

	private JobSheet() : base("job_info.txt") {
		JobSheet._this = this;
	}

	public static JobSheet sheet {
		get {
			if (JobSheet._this == null)
				JobSheet._this = new JobSheet();
			return JobSheet._this;
		}
	}
}
