/*
 * Loads the initial game state for a user. On success, the base info is copied onto the shared
 * user: level, currencies, quest and tutorial progress, and special shop reset data. Then the AP
 * interval and chat URL are set on Reef, and today's day is recorded.
 */
using Galrarel;
using Galrarel.Network;
using UnityEngine;

public class InitGameRequest : LoaderRequest<InitGameResponse>
{
    const string ver = "v4";
	const string target = "init/initGameInfo.php";

    string unum;
    string udid;

    public InitGameRequest(string unum) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
                .SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;

		user.level = response.br.level;
        user.exp = response.br.exp;
		user.ap = response.br.ap;
        user.gold = response.br.gold;
        // Total tp is the sum of the two server values, e.g. eTp 5 and rTp 3 give 8.
        user.tp = response.br.eTp + response.br.rTp;

        user.lastApUpdated = response.br.lastApUpdated;
        user.start_step = response.br.start_step;
        user.epic_quest_order = response.br.epic_quest_no;
        user.relayQuestMgr.relay_quest_no = response.br.relay_quest_no;

        user.lastSpecialShopReset = response.br.special_create_dtm;
        user.specialResetCnt = response.br.special_reset_cnt;
        user.tutorialMgr.tutorial_no = response.br.beginner_quest_no;

        Reef.AP_SEC = response.ap_sec;

        Reef.chat_url = response.chat_url;

        // Only the day of the month is passed, e.g. 14 on the 14th.
        DayCheck.SetDay(RealTime.now.Day);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_initgame", response.error);
        }
    }
}
