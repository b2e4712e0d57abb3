/*
 * Shows the monthly login stamp board. Init titles it with the current month and starts SetList,
 * which fetches the month's stamps, fills and sorts the list, then either marks today checked at
 * once or plays the reward sequence first. The Locker taken after the network check is released on
 * every exit path of SetList.
 */
using UnityEngine;
using System.Collections;
using Galrarel;
using TMPro;

public class PopupLoginStamp : SystemPopup
{
	public TextMeshProUGUI		title;
	public UILoginStampList		stampList;
	public UILoginStampReward	reward;
	
	public System.Action	onClose;
	public float			rewardTime = 2f;
	public float			rewardWaitTime = 1f;

	public static PopupLoginStamp ShowPopup(int day, bool isReward)
	{
		PopupLoginStamp popup = Show<PopupLoginStamp>("popup login stamp");
		popup.Init(day, isReward);
		return popup;
	}

	private void Init(int day, bool isReward)
	{
		title.text = GameString.GetStringFormat("form_loginstamp", RealTime.now.Month);
		CoroutineRunner.Start(SetList(day, isReward));
	}

	private IEnumerator SetList(int day, bool isReward)
	{	
		// 네트워크 체크
		yield return NetworkCheck.Check();
		Locker.Lock();

		// 한달치 보상정보를 받아옵니다.
		GetLoginStampRequest req = Reef.GetLoginStamp();
		yield return req;

		// 잘못된 경우엔 불러오지 않습니다.
		if(req.isError)
		{
			// On a failed request the session check runs before the lock is released, and the list
			// stays empty.
			yield return SessionCheck.Check(req.response.error);
			Locker.Release();
			yield break;
		}

		// 데이터 생성
		stampList.day = day;
		int cnt = req.response.stampList.Count;
		for(int i = 0; i < cnt; i++)
        {   
            stampList.Add(req.response.stampList[i]);
        }
		stampList.SortList();

		// 보상이 없다면
		UILoginStampSlot todaySlot = stampList.GetSlot(day);
		if(false == isReward)
		{	
			// 판넬 오프
			reward.SetActive(false);

			// 배경 효과 오프
			todaySlot.SetActiveEffect(false);
			todaySlot.isChecked = true;
			Locker.Release();
			yield break;
		}

		// 배경 효과 온
		todaySlot.SetActiveEffect(true);
		// With the default times the highlight shows for 1 second before the reward panel, which
		// then stays 2 seconds.
		yield return new WaitForSeconds(rewardWaitTime);

		// 보상판넬 세팅 + 온
		reward.SetRewardItem(todaySlot);
		reward.SetActive(true);
		SoundControl.PlayFxs("21005");
		yield return new WaitForSeconds(rewardTime);

		// 보상판넬 오프
		reward.SetActive(false);

		// 배경 효과 오프
		todaySlot.SetActiveEffect(false);
		todaySlot.isChecked = true;

		// 인벤토리 갱신
		Reef.user.inventory.UseBaseMoneyItems();

		// ESC 잠금 해제
		Locker.Release();
	}

	/// <summary>
	/// onClose runs before the object is destroyed, and OnEscape takes the same path, so Escape
	/// always counts as handled.
	/// </summary>
	public void OnClose()
	{
		if(onClose != null) onClose();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClose();
		return true;
	}
}
