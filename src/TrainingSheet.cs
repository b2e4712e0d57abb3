/*
 * Singleton table of training ranks read from training_info.txt. Each row is keyed by its rank and
 * gives experience, cost type, start and end cost values, and required time.
 */
using Version = Galrarel.Version;

[Version("v4")]
public class TrainingData : Galrarel.IBaseData<int> {
	public int rank;// : 트레이닝 랭
	public int exp;// : 획득 경험치
	public MoneyType moneyType;// : 소모 타입
	public int s_val;// : 소모값 시작
	public int e_val;// : 소모값 종료
	public int time;// : 요구 시간(분)
	
	public string[] items {
		set {
			int idx = 0;
			rank = int.Parse(value[idx++]);
			exp = int.Parse(value[idx++]);
			// Casting the parsed integer accepts any value, even one that matches no named
			// MoneyType.
			moneyType = (MoneyType)int.Parse(value[idx++]);
			s_val = int.Parse(value[idx++]);
			e_val = int.Parse(value[idx++]);
			time = int.Parse(value[idx++]);
		}
	}
	
	public int no {
		get { return rank; }
	}
}

[Version("v4")]
public class TrainingSheet : Galrarel.DataBox<int, TrainingData> {
	private static TrainingSheet _this;
	
	private TrainingSheet() : base("training_info.txt") {
		TrainingSheet._this = this;
	}
	
	public static TrainingSheet sheet {
		get {
			if (TrainingSheet._this == null)
				TrainingSheet._this = new TrainingSheet();
			return TrainingSheet._this;
		}
	}
}
