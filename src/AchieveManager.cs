using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's achievements (user.achieveMgr), by achievement number, with the counts the
/// server keeps. A report of an AchieveKind counts on every unrewarded achievement of that kind
/// and sends the new count; Notify tells of the ones newly cleared.
/// </summary>
public class AchieveManager
{
	Dictionary<int, AchieveItem> items = new Dictionary<int, AchieveItem>();
	Dictionary<int, AchieveResponse> responses = new Dictionary<int, AchieveResponse>();

	/// <summary>
	/// Takes an achievement from the reply; with notify, a newly cleared one is told of at the
	/// next Notify.
	/// </summary>
	public void UpdateAchieveList(AchieveResponse r, bool notify)
	{
		AchieveItem item;
		if (!items.TryGetValue(r.achieve, out item))
		{
			item = new AchieveItem();
			item.data = AchieveInfoSheet.sheet.GetItem(r.achieve);
			items.Add(r.achieve, item);
		}
		responses[r.achieve] = r;
		bool wasClear = item.isClear;
		item.count = r.goal_ing;
		item.isRewarded = r.reward_yn == 1;
		// A clear that arrives while loading (notify false) is not told of again.
		if (!notify) item.isNotified = item.isClear;
		else if (item.isClear && !wasClear) item.isNotified = false;
	}

	public AchieveItem GetItem(int achieve)
	{
		AchieveItem item;
		return items.TryGetValue(achieve, out item) ? item : null;
	}

	public void AchieveDone(AchieveKind kind, bool isOverride, int cnt)
	{
		Galrarel.CoroutineRunner.Start(AchieveDoneCoroutine(kind, isOverride, cnt));
	}

	/// <summary>
	/// Counts cnt on (or with isOverride sets it as) every unrewarded achievement of the kind,
	/// and sends each new count to the server in turn.
	/// </summary>
	public IEnumerator AchieveDoneCoroutine(AchieveKind kind, bool isOverride, int cnt)
	{
		if (kind == AchieveKind.None) yield break;
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, AchieveItem> p in items)
		{
			if (p.Value.data != null && p.Value.data.kind == (int)kind && !p.Value.isRewarded) list.Add(p.Key);
		}
		for (int i = 0; i < list.Count; i++)
		{
			AchieveItem item = items[list[i]];
			AchieveResponse r = responses[list[i]];
			if (isOverride) item.count = cnt;
			else item.AddCount(cnt);
			var req = Reef.SetAchieveInfo(r.achieve, r.type, r.group, item.count, isOverride ? 0 : 1);
			yield return req;
		}
	}

	/// <summary>
	/// Takes a cleared achievement's reward: the server gives its items and answers it rewarded.
	/// </summary>
	public IEnumerator Reward(int achieve)
	{
		AchieveResponse r = responses[achieve];
		var req = Reef.SetAchieveReward(r.achieve, r.type);
		yield return req;
		if (req.isError) yield break;
		foreach (AchieveResponse a in req.response.a_list) UpdateAchieveList(a, false);
	}

	/// <summary>
	/// Shows a toast for each cleared achievement not yet told of.
	/// </summary>
	public void Notify()
	{
		foreach (AchieveItem item in items.Values)
		{
			if (!item.isClear || item.isNotified) continue;
			item.isNotified = true;
			Toast.Show(Galrarel.GameString.GetStringFormat("msg_achieve_clear", Galrarel.GameString.GetString("achieve_name_" + item.data.no)), 3f);
		}
	}
}
