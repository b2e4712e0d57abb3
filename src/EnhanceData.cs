/// <summary>
/// The cost of raising a hero of job from enhance level enhance to the next: gold and up to four
/// items (item number and count; 0 for an empty slot).
/// </summary>
public class EnhanceData : Galrarel.IBaseData<string> {
	public JobType job;
	public int enhance;
	public int gold;
	public int item_01;
	public int item_01_count;
	public int item_02;
	public int item_02_count;
	public int item_03;
	public int item_03_count;
	public int item_04;
	public int item_04_count;

	public string[] items {
		set {
			int idx = 0;
			job = (JobType)int.Parse(value[idx++]);
			enhance = int.Parse(value[idx++]);
			gold = int.Parse(value[idx++]);
			item_01 = int.Parse(value[idx++]);
			item_01_count = int.Parse(value[idx++]);
			item_02 = int.Parse(value[idx++]);
			item_02_count = int.Parse(value[idx++]);
			item_03 = int.Parse(value[idx++]);
			item_03_count = int.Parse(value[idx++]);
			item_04 = int.Parse(value[idx++]);
			item_04_count = int.Parse(value[idx++]);
		}
	}

	/// <summary>
	/// Joins the job's value and the enhance level: job ranger (2) at enhance 3 gives "2_3".
	/// </summary>
	public string no {
		get { return string.Format("{0}_{1}", (int)job, enhance); }
	}
}
