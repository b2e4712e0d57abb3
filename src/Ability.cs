/// <summary>
/// Wraps a SoulPieceData with a level and looks up enhancement rows keyed by job, idx and lv. A
/// level of 0 or below counts as locked. upPlayerLv reads the row for the next level. It returns -1
/// at max level or when no such row exists. For example, at lv 3 it reads the row for (job, idx,
/// 4).
/// </summary>
[Version("v4")] public class Ability
{
	public SoulPieceData data;
	int m_lv;

	public Ability(SoulPieceData data, int lv = 0)
	{
		this.data = data;
		this.lv = lv;
	}

	public SoulPieceEnhanceData enhanceData { get { return SoulPieceEnhanceSheet.sheet.GetItem(job, idx, lv); } }
	public SoulPieceEnhancePatternData enhancePattern { get { return SoulPieceEnhancePatternSheet.sheet.GetItem(data.enhance_pattern, lv); } }
	public int job { get { return data == null ? 0 : data.job; } }
	public int idx { get { return data == null ? 0 : data.idx; } }
	public int lv { get { return m_lv; } set { m_lv = value; } }
	public int soulPieceCost { get { return enhanceData == null ? 0 : enhanceData.soulpiece; } }
	public bool isLock { get { return lv <= 0; } }
	public bool isMaxLevel { get { return lv >= data.max_lv; } }
	public bool canUpPlayerLv { get { return Reef.user.level >= upPlayerLv; } }
	public int upPlayerLv
	{
		get
		{
			if (isMaxLevel) return -1;
			var d = SoulPieceEnhanceSheet.sheet.GetItem(job, idx, lv + 1);
			return d == null ? -1 : d.plv;
		}
	}

	public override string ToString()
	{
		return string.Format("{0} Lv : {1}", data.displayName, lv);
	}
}
