using UnityEngine;

/// <summary>
/// One of the player's heroes, built from the server's CharacterResponse and the CharacterSheet
/// row. exp is the running total the exp table counts in; level follows it up to the cap of the
/// hero's rank (RankInfoSheet max_clv). The join flags say where the hero is seated.
/// </summary>
public class Character
{
	public CharacterData data { get; private set; }
	public int level;
	public SecInt exp = 0;
	public RankType rank;
	public int enhance;
	public int ep_reward;
	public CharacterSkill[] skills;
	public RuneItem[] runes = new RuneItem[3];
	public SecInt oldLevel = 0;
	public SecInt oldExp = 0;
	public bool isNew;

	public bool isJoinNormalParty;
	public bool isJoinAnyParty;
	public bool isOnExpedition;
	public bool isTraining;

	public Character(CharacterResponse r)
	{
		charNo = r.char_no;
		data = CharacterSheet.sheet.GetItem(r.char_no);
		skills = new CharacterSkill[5];
		for (int i = 0; i < skills.Length; i++)
			skills[i] = new CharacterSkill(this, i, data == null ? 0 : data.skills[i], 0);
		Set(r);
	}

	/// <summary>
	/// A hero not held by the player (test scenes, previews): every skill at level 1.
	/// </summary>
	public Character(CharacterData data, RankType rank, int level)
	{
		this.data = data;
		charNo = data.no;
		this.rank = rank;
		this.level = level;
		exp = Exp(level);
		skills = new CharacterSkill[5];
		for (int i = 0; i < skills.Length; i++)
			skills[i] = new CharacterSkill(this, i, data.skills[i], 1);
	}

	/// <summary>
	/// Takes every value the reply carries; the worn runes are looked up in the rune store.
	/// </summary>
	public void Set(CharacterResponse r)
	{
		enhance = r.enhance_lv;
		rank = r.rank;
		level = r.lv;
		exp = r.exp;
		ep_reward = r.ep_reward;
		skills[0].level = r.skill_lv_0;
		skills[1].level = r.skill_lv_1;
		skills[2].level = r.skill_lv_2;
		skills[3].level = r.skill_lv_3;
		skills[4].level = r.skill_lv_4;
		runes[0] = FindRune(r.rune_num_0);
		runes[1] = FindRune(r.rune_num_1);
		runes[2] = FindRune(r.rune_num_2);
	}

	static RuneItem FindRune(int rune_num)
	{
		return rune_num == 0 ? null : Reef.user.runes.FindItem(rune_num.ToString());
	}

	public string charNo { get; private set; }
	public CharacterDetailData detail { get { return CharacterDetailSheet.sheet.GetItem(charNo); } }
	public RankInfoData rankInfo { get { return data == null ? null : RankInfoSheet.sheet.GetItem(data.rare, rank); } }
	public int maxLv { get { RankInfoData r = rankInfo; return r == null ? level : r.max_clv; } }
	public bool isMaxLevel { get { return level >= maxLv; } }
	public float scaleUI { get { return data == null ? 1f : data.scaleUI; } }

	/// <summary>
	/// The total exp the table asks for the level (0 below the table).
	/// </summary>
	static int Exp(int level)
	{
		ExpData d = ExpSheet.sheet.GetItem(level);
		return d == null ? 0 : d.char_exp;
	}

	/// <summary>
	/// Adds exp and raises the level while the next level's total is reached, up to maxLv.
	/// </summary>
	public void AddExp(int add)
	{
		exp = (int)exp + add;
		while (level < maxLv && Formula.normalizedExp(this) >= 1f) level++;
	}

	/// <summary>
	/// True when the hero's element is among the flags in element.
	/// </summary>
	public bool CheckElement(Element element)
	{
		return data != null && (data.element & element) != 0;
	}

	/// <summary>
	/// Seats or unseats the hero: in a normal party, or with expedition set, on an expedition.
	/// </summary>
	public void SetStatus(CharacterStatus status, bool expedition = false)
	{
		bool on = status == CharacterStatus.ON;
		if (expedition) isOnExpedition = on;
		else isJoinNormalParty = on;
		isJoinAnyParty = isJoinNormalParty || isOnExpedition;
	}

	/// <summary>
	/// Each enhance level adds one level's growth of each stat on top of the level's stats.
	/// </summary>
	int EnhancePlus(System.Func<CharacterDetailData, float> w) { CharacterDetailData d = detail; return d == null ? 0 : (int)(w(d) * enhance); }
	public int hpMaxPlus { get { return EnhancePlus(d => d.hp_w); } }
	public int atkPlus { get { return EnhancePlus(d => d.atk_w); } }
	public int defPlus { get { return EnhancePlus(d => d.def_w); } }
	public int evaPlus { get { return EnhancePlus(d => d.eva_w); } }
	public int hitPlus { get { return EnhancePlus(d => d.hit_w); } }
	public int criPlus { get { return EnhancePlus(d => d.cri_w); } }

	/// <summary>
	/// The sum of the hero's stats at its level, bonuses included.
	/// </summary>
	public int GetPower()
	{
		if (detail == null) return 0;
		return Formula.hpMax(this, level, true) + Formula.atk(this, level, true) + Formula.def(this, level, true)
			+ Formula.eva(this, level, true) + Formula.hit(this, level, true) + Formula.cri(this, level, true);
	}
}
