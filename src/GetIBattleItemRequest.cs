/*
 * Requests the user's battle item pocket. On success, the level and the four slot item numbers
 * from GetBattleItemResponse are passed to user.pocket.Init.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetIBattleItemRequest : LoaderRequest<GetBattleItemResponse>
{
    const string ver = "v4";
    const string target = "battle_item/getBattleItem.php";

    string unum;
	string udid;

    public GetIBattleItemRequest(string unum) : base(ver, target)
    {

        this.unum = unum;

        // 리퀘스트 생성

        var input = target
			.SetParam("u_num", this.unum)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        NetworkManager.GET(this, input, ver);

    }
	
    protected override void OnSuccess()
    {
	    base.OnSuccess();
		
        User user = Reef.user;
		// The array order slot_0 to slot_3 follows i_num_0 to i_num_3, so pocket index n receives
		// the item from i_num_n.
		user.pocket.Init(response.lv, new string[]{ response.slot_0, response.slot_1, response.slot_2, response.slot_3});	
		
    }
	
	public override string displayError
    {
        get
        {
            var overrideError = base.displayError;
            if (string.IsNullOrEmpty(overrideError) == false)
            {
                return overrideError;
            }
            return GameString.GetStringFormat("err_getbattleitem", response.error);
        }
    }
	
}
