public class EnhanceSheet : Galrarel.DataBox<string, EnhanceData> {
	private static EnhanceSheet _this;

	private EnhanceSheet() : base("enhance_info.txt") {
		EnhanceSheet._this = this;
	}

	public static EnhanceSheet sheet {
		get {
			if (EnhanceSheet._this == null)
				EnhanceSheet._this = new EnhanceSheet();
			return EnhanceSheet._this;
		}
	}

	/// <summary>
	/// The cost row for the job at that enhance level, or null at the last level.
	/// </summary>
	public EnhanceData GetEnhanceData(JobType job, int enhance) {
		return GetItem(string.Format("{0}_{1}", (int)job, enhance));
	}
}
