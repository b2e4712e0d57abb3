/*
 * Records relay quest progress by sending relay_q_no to init/setGameInfo.php and reads the reply
 * as SetGameInfoResponse. On success it copies start_step, the relay quest number and the epic
 * quest order onto the user, adds the returned items to the inventory and runs the new-core check.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetRelayQuestRequest : LoaderRequest<SetGameInfoResponse> 
{
	// 릴레이 퀘스트 클리어 관련 정보 저장
	// v4
	private const string ver = "v4";
	// init/setGameInfo.php
	private const string target = "init/setGameInfo.php";
	
	private string unum;
	private string udid;
	private int relay_q_no;

	public SetRelayQuestRequest(string unum, int relay_q_no)
		: base(ver, target)
	{
		this.unum = unum;
		this.relay_q_no = relay_q_no;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("relay_q_no", this.relay_q_no);
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		// These three fields come from the reply, not from the relay_q_no that was sent.
		user.start_step = response.start_step;
		user.relayQuestMgr.relay_quest_no = response.relay_quest;
		user.epic_quest_order = response.epic_quest;

		int count = response.ilist.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.ilist[i];
			user.inventory.AddOrUpdateItem(data);
		}

		NewCharacterManager.CheckNewCore (response.ilist, true);
	}
	
	public override string displayError
	{
		get
		{
			string str = base.displayError;
			if(!string.IsNullOrEmpty(str))
			{
				return str;
			}
			return GameString.GetStringFormat("err_setGameInfo", response.error);
		}
	}
}
