/// <summary>
/// What renewing the expedition list costs at an expedition lab level: e_val of money_type,
/// doubled for each renewal since the last reset.
/// </summary>
public class ExpeditionRefreshData : Galrarel.IBaseData<int> {
	private int lv;
	public MoneyType money_type;
	public int e_val;

	public string[] items {
		set {
			int idx = 0;
			lv = int.Parse(value[idx++]);
			money_type = (MoneyType)int.Parse(value[idx++]);
			e_val = int.Parse(value[idx++]);
		}
	}

	public int no {
		get { return lv; }
	}
}
