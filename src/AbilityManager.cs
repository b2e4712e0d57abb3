using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's abilities (soul pieces, user.ability): one Ability per SoulPieceSheet row, with
/// the levels the server keeps, and per ability group the activated abilities. The activated
/// abilities of a group cost their soul pieces together, up to limitSoulpiece.
/// An AbilityResponse holds a job's levels as one string, in idx order, comma-separated; an
/// activation string lists the activated abilities as "job.idx", comma-separated.
/// </summary>
public class AbilityManager
{
	Dictionary<string, Ability> abilities = new Dictionary<string, Ability>();
	public Dictionary<int, string> activations = new Dictionary<int, string>();

	/// <summary>
	/// The ability of the job at idx (locked, level 0, until the server says otherwise).
	/// </summary>
	public Ability GetAbility(int job, int idx)
	{
		string key = string.Format("{0}.{1}", job, idx);
		Ability a;
		if (!abilities.TryGetValue(key, out a))
		{
			SoulPieceData d = SoulPieceSheet.sheet.GetItem(job, idx);
			if (d == null) return null;
			a = new Ability(d, d.default_lv);
			abilities.Add(key, a);
		}
		return a;
	}

	/// <summary>
	/// Takes the levels of the reply, job by job.
	/// </summary>
	public void GetAbility(List<AbilityResponse> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			List<SoulPieceData> rows = SoulPieceSheet.sheet.GetList(list[i].job);
			if (rows == null || string.IsNullOrEmpty(list[i].lv)) continue;
			string[] lvs = list[i].lv.Split(',');
			for (int j = 0; j < rows.Count && j < lvs.Length; j++)
			{
				GetAbility(rows[j].job, rows[j].idx).lv = int.Parse(lvs[j]);
			}
		}
	}

	public void SetActivation(int group, string activation)
	{
		activations[group] = activation ?? string.Empty;
	}

	List<string> GetActivation(int group)
	{
		string s;
		List<string> list = new List<string>();
		if (!activations.TryGetValue(group, out s)) return list;
		foreach (string k in s.Split(',')) if (k.Length > 0) list.Add(k);
		return list;
	}

	/// <summary>
	/// The activated abilities of the group that belong to job.
	/// </summary>
	public List<Ability> GetActiveAbilities(int group, JobType job)
	{
		List<Ability> list = new List<Ability>();
		foreach (string key in GetActivation(group))
		{
			string[] p = key.Split('.');
			if (p.Length != 2 || int.Parse(p[0]) != (int)job) continue;
			Ability a = GetAbility(int.Parse(p[0]), int.Parse(p[1]));
			if (a != null && !a.isLock) list.Add(a);
		}
		return list;
	}

	/// <summary>
	/// The soul pieces a player of this level may spend in a group (ExpSheet max_soulpiece).
	/// </summary>
	public int limitSoulpiece
	{
		get
		{
			ExpData d = ExpSheet.sheet.GetItem(Reef.user.level);
			return d == null ? 0 : d.max_soulpiece;
		}
	}

	int UsingSoulpiece(int group, int job, int idx, int lv)
	{
		int sum = 0;
		foreach (string key in GetActivation(group))
		{
			string[] p = key.Split('.');
			if (p.Length != 2) continue;
			int j = int.Parse(p[0]), x = int.Parse(p[1]);
			Ability a = GetAbility(j, x);
			if (a == null) continue;
			if (j == job && x == idx)
			{
				SoulPieceEnhanceData d = SoulPieceEnhanceSheet.sheet.GetItem(j, x, lv);
				sum += d == null ? 0 : d.soulpiece;
			}
			else sum += a.soulPieceCost;
		}
		return sum;
	}

	public string GetUsingSoulpiece(int group)
	{
		return UsingSoulpiece(group, -1, -1, 0).ToString();
	}

	/// <summary>
	/// True when the group's activated abilities would cost more than the limit with the ability
	/// job.idx at level lv.
	/// </summary>
	public bool IsShortageSoulpiece(int group, int job, int idx, int lv)
	{
		return GetActivation(group).Contains(string.Format("{0}.{1}", job, idx))
			&& UsingSoulpiece(group, job, idx, lv) > limitSoulpiece;
	}

	/// <summary>
	/// Takes the ability out of every group where it would be short at its next level, sending
	/// each group's new activation.
	/// </summary>
	public IEnumerator DeactiveShortageSoulpieceAbility(Ability ability)
	{
		string key = string.Format("{0}.{1}", ability.job, ability.idx);
		foreach (int group in new List<int>(activations.Keys))
		{
			if (!IsShortageSoulpiece(group, ability.job, ability.idx, ability.lv)) continue;
			List<string> list = GetActivation(group);
			list.Remove(key);
			string activation = string.Join(",", list.ToArray());
			var req = Reef.SetSoulPieceActivation(group, activation);
			yield return req;
			if (!req.isError) SetActivation(group, activation);
		}
	}
}
