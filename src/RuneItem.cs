/// <summary>
/// A rune from the rune store (RuneResponse): ii_num is the server's rune_num, no the rune_no
/// whose RuneInfoSheet row is its detail (turn and two options). A rune worn by a hero has
/// status EQUIP.
/// </summary>
public class RuneItem : Item
{
	public RuneStatus status;
	public int grade;

	public RuneItem(RuneResponse r) : base(new ItemResponse(), ItemSheet.sheet.GetItem(r.rune_no))
	{
		Set(r);
	}

	public RuneInfoData detail { get { return RuneInfoSheet.sheet.GetItem(no); } }
	public bool isEquip { get { return status == RuneStatus.EQUIP; } }

	public void Set(RuneResponse r)
	{
		ii_num = r.rune_num;
		no = r.rune_no;
		cnt = r.rune_cnt;
		grade = r.rune_grade;
		status = (RuneStatus)r.status;
		reg_dtm = r.reg_dtm;
	}
}
