/*
 * Claims the reward numbered order for one character's episode, issuing the GET from the
 * constructor. On success it applies the reply in three steps: updated characters, then items into
 * the inventory, then level, exp and gold when base_info was present.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using Newtonsoft.Json;
using Galrarel;
using UnityEngine;

// request
[Version("v4")]
public class SetCharEpisodeRewardRequest : LoaderRequest<SetCharEpisodeRewardResponse>
{
    private const string ver = "v4";
    private const string target = "character/setCharEpisodeReward.php";

    private string unum;
    private string udid;
    private string char_no;
    private int order;

	public SetCharEpisodeRewardRequest(string unum, string char_no, int order) : base (ver, target)
    {
        User user = Reef.user;
        this.unum = unum;
        this.char_no = char_no;
        this.order = order;

        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("char_no", this.char_no).AddParam("order", this.order);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

	protected override void OnSuccess()
	{
        base.OnSuccess();
        User user = Reef.user;
        int count = response.c_list.Count;
        for (int ix = 0; ix < count; ix++)
        {
            CharacterResponse character = response.c_list[ix];
            // Each returned character record is added or updated on the user, with false passed as
            // the second argument for every entry.
            user.AddorUpdateCharacter(character, false);
        }
        count = response.i_list.Count;
        for (int ix = 0; ix < count; ix++)
        {
            ItemResponse item = response.i_list[ix];
            user.inventory.AddOrUpdateItem(item);
        }
        // Values are assigned, not added, so they mirror the totals the server sent.
        if (response.br.level > 0)
        {
            user.level = response.br.level;
            user.exp = response.br.exp;
            user.gold = response.br.gold;
        }
    }

    public override string displayError
	{
		get
		{
			// The base class message takes precedence; otherwise the server error fills
			// err_setCharEpisodeReward.
			string ret = base.displayError;
			if (!string.IsNullOrEmpty(ret))
				return ret;
			return Galrarel.GameString.GetStringFormat("err_setCharEpisodeReward", response.error);
		}
	}
}
