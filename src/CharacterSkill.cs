/// <summary>
/// One of a hero's five skill slots: the SkillSheet row of the skill the hero's CharacterData
/// names for slot sidx, and the level the server keeps (0 while the skill is not open yet).
/// </summary>
public class CharacterSkill
{
	public Character owner { get; private set; }
	public int sidx { get; private set; }
	public int no { get; private set; }
	public SkillData data { get; private set; }
	public int level;

	public CharacterSkill(Character owner, int sidx, int no, int level)
	{
		this.owner = owner;
		this.sidx = sidx;
		this.no = no;
		this.level = level;
		data = no == 0 ? null : SkillSheet.sheet.GetItem(no);
	}

	public bool isOpen { get { return data != null && level > 0; } }

	/// <summary>
	/// The skill's own cap, lowered to the cap of the hero's rank (RankInfoSheet max_slv).
	/// </summary>
	public int maxLevel
	{
		get
		{
			if (data == null) return 0;
			RankInfoData r = owner.rankInfo;
			return r == null ? data.maxLv : UnityEngine.Mathf.Min(data.maxLv, r.max_slv);
		}
	}

	public bool isMaxLevel { get { return level >= maxLevel; } }

	/// <summary>
	/// The cost rows of this skill's upgrade group, by level.
	/// </summary>
	public SkillUpgradeGroup upgradeGroupData { get { return data == null ? null : SkillUpgradeSheet.sheet.GetGroup(data.upgradeNo); } }
}
