/// <summary>
/// Stats and exp from the tables. A hero's stats grow from its CharacterDetailData along its
/// stat pattern; with plus, the hero's own bonuses are added. Exp is a running total, and
/// ExpSheet holds the total each level needs (char_exp for heroes, exp for the player).
/// </summary>
public static class Formula
{
	public static int hpMax(Character c, int level, bool plus)
	{
		return Stat(c, level, c.detail.hp, c.detail.hp_w) + (plus ? c.hpMaxPlus : 0);
	}

	public static int atk(Character c, int level, bool plus)
	{
		return Stat(c, level, c.detail.atk, c.detail.atk_w) + (plus ? c.atkPlus : 0);
	}

	public static int def(Character c, int level, bool plus)
	{
		return Stat(c, level, c.detail.def, c.detail.def_w) + (plus ? c.defPlus : 0);
	}

	public static int eva(Character c, int level, bool plus)
	{
		return Stat(c, level, c.detail.eva, c.detail.eva_w) + (plus ? c.evaPlus : 0);
	}

	public static int hit(Character c, int level, bool plus)
	{
		return Stat(c, level, c.detail.hit, c.detail.hit_w) + (plus ? c.hitPlus : 0);
	}

	public static int cri(Character c, int level, bool plus)
	{
		return Stat(c, level, c.detail.cri, c.detail.cri_w) + (plus ? c.criPlus : 0);
	}

	static int Stat(Character c, int level, float val, float w)
	{
		return (int)Pattern.Compute(c.detail.stat_pattern, level, w, val, 1);
	}

	public static float normalizedExp(Character c)
	{
		return normalizedExp(c, c.level, (int)c.exp);
	}

	/// <summary>
	/// How far exp has come from level toward the next level: 0 at the level's start, 1 or more
	/// once the next level is reached, below 0 when exp is short of the level. 0 when the table
	/// has no next level.
	/// </summary>
	public static float normalizedExp(Character c, int level, int exp)
	{
		return Normalize(level, exp, true);
	}

	public static float normalizedExp(User user)
	{
		return Normalize(user.level, user.exp, false);
	}

	/// <summary>
	/// The player's exp gained since reaching the current level.
	/// </summary>
	public static int expInLevel(User user)
	{
		ExpData cur = ExpSheet.sheet.GetItem(user.level);
		return cur == null ? 0 : user.exp - cur.exp;
	}

	/// <summary>
	/// The exp between the player's level and the next, 0 at the table's last level.
	/// </summary>
	public static int maxExpInLevel(User user)
	{
		ExpData cur = ExpSheet.sheet.GetItem(user.level);
		ExpData next = ExpSheet.sheet.GetItem(user.level + 1);
		return cur == null || next == null ? 0 : next.exp - cur.exp;
	}

	static float Normalize(int level, int exp, bool hero)
	{
		ExpData cur = ExpSheet.sheet.GetItem(level);
		ExpData next = ExpSheet.sheet.GetItem(level + 1);
		if (cur == null || next == null)
			return 0f;
		int from = hero ? cur.char_exp : cur.exp;
		int to = hero ? next.char_exp : next.exp;
		return (float)(exp - from) / (to - from);
	}
}
