/// <summary>
/// One battle option (the Option_, Rune_, Ability_ and Penalty_ classes are named by no):
/// passive is 1 for an option that stays for the whole battle, 0 for one that runs out by turns.
/// </summary>
public class OptionData : Galrarel.IBaseData<int> {
	private int _no;
	public bool passive;

	public string[] items {
		set {
			int idx = 0;
			_no = int.Parse(value[idx++]);
			passive = int.Parse(value[idx++]) == 1;
		}
	}

	public int no {
		get { return _no; }
	}
}
