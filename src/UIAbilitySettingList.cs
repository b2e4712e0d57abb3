using System.Collections;
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The abilities of a job that can be activated in an ability group. SetList keeps the group
/// within the owner's group tabs and writes the group and job it shows back to the owner. A tap
/// on an open ability switches it on or off in the group and sends the group's new activation;
/// one that would go over the soul piece limit is refused.
/// </summary>
public class UIAbilitySettingList : UIList
{
	int group;
	int job;
	List<UIAbilitySlot> slots = new List<UIAbilitySlot>();

	public void SetList(int group, int job)
	{
		var owner = GetComponentInParent<PopupAbilitySetting>();
		int groups = owner == null ? group : owner.groupToggle.Length;
		this.group = UnityEngine.Mathf.Clamp(group, 1, UnityEngine.Mathf.Max(1, groups));
		this.job = job;
		if (owner != null)
		{
			owner.group = this.group;
			owner.job = job;
		}
		Refresh();
	}

	void Refresh()
	{
		var active = Reef.user.ability.GetActiveAbilities(group, (JobType)job);
		List<SoulPieceData> rows = SoulPieceSheet.sheet.GetList(job) ?? new List<SoulPieceData>();
		slots = grid.Build<UIAbilitySlot>(rows.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			Ability a = i < rows.Count ? Reef.user.ability.GetAbility(rows[i].job, rows[i].idx) : null;
			slots[i].SetAbility(a, a != null && active.Contains(a));
			slots[i].onClick = OnClickSlot;
		}
		loaded = true;
	}

	void OnClickSlot(UISlot cell)
	{
		Ability a = ((UIAbilitySlot)cell).ability;
		if (a == null || a.isLock)
			return;
		string key = a.data.no;
		string now;
		Reef.user.ability.activations.TryGetValue(group, out now);
		var keys = new List<string>();
		foreach (string k in (now ?? string.Empty).Split(','))
			if (k.Length > 0) keys.Add(k);
		if (keys.Contains(key))
			keys.Remove(key);
		else
		{
			keys.Add(key);
			if (Over(keys))
			{
				Toast.Show(GameString.GetString("msg_soulpiece_shortage"), 3f);
				return;
			}
		}
		CoroutineRunner.Start(Send(string.Join(",", keys.ToArray())));
	}

	/// <summary>
	/// Whether these abilities together cost more soul pieces than the limit.
	/// </summary>
	bool Over(List<string> keys)
	{
		int sum = 0;
		foreach (string k in keys)
		{
			string[] p = k.Split('.');
			Ability a = Reef.user.ability.GetAbility(int.Parse(p[0]), int.Parse(p[1]));
			if (a != null) sum += a.soulPieceCost;
		}
		return sum > Reef.user.ability.limitSoulpiece;
	}

	IEnumerator Send(string activation)
	{
		yield return NetworkCheck.Check();
		Locker.Lock();
		var req = Reef.SetSoulPieceActivation(group, activation);
		yield return req;
		Locker.Release();
		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Toast.Show(req.displayError, 3f);
			yield break;
		}
		Reef.user.ability.SetActivation(group, activation);
		Refresh();
		var owner = GetComponentInParent<PopupAbilitySetting>();
		if (owner != null) owner.UpdateUsingSoulpiece();
	}
}
