/*
 * Uses one item to shorten a running expedition and applies the new expedition state and item
 * counts locally. The request goes to the item-use endpoint as a batch of exactly one entry. count
 * is fixed at 1, and the item and its amount go under the _0 keys along with expedition_no. The
 * response always builds both lists, empty when their keys are absent, so OnSuccess can loop over
 * them without null checks. All expeditions are handed to UpdateDoingExpeditions in one call,
 * while items are updated one by one.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetShortenExpeditionResponse : ReefResponse
{
	//----------------------------------------------------
	// 입력 파라미터 정의
	//----------------------------------------------------
	public List<ExpeditionResponse> e_list;
    public List<ItemResponse> i_list;

	//----------------------------------------------------
	// JSON 포멧 파싱 함수
	//----------------------------------------------------
	protected override void FromJson (Dictionary<string, object>json)
	{
		base.FromJson (json);

        // Created before the key check and regardless of result, so e_list is never null after
        // parsing; a missing expedition_info gives an empty list.
        e_list = new List<ExpeditionResponse>();
		
		if(json.ContainsKey("expedition_info")){
			var info = json.GetList("expedition_info");
			
			foreach (var item in info) {
				var expe_info = new ExpeditionResponse();
				expe_info.FromJson(item as Dictionary<string,object>);
				e_list.Add(expe_info);
			}
		}

        i_list = new List<ItemResponse>();
        if (json.ContainsKey("item_info"))
        {
            var info = json.GetList("item_info");

            foreach (var item in info)
            {
                var i_info = new ItemResponse();
                i_info.FromJson(item as Dictionary<string, object>);
                i_list.Add(i_info);
            }
        }

	}
}


public class SetShortenExpeditionRequest: LoaderRequest<SetShortenExpeditionResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "item/setUsingItem.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string i_num;
    int item_cnt;
    int expedition_no;

    public SetShortenExpeditionRequest(string unum, string i_num, int item_cnt, int expedition_no) : base(ver, target)
    {
        this.unum = unum;
        this.i_num = i_num;
        this.item_cnt = item_cnt;
        this.expedition_no = expedition_no;

        string url = target.SetParam("u_num", this.unum)
                        .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                        .AddParam("count", 1)
                        .AddParam("i_num_0", this.i_num)
                        .AddParam("item_cnt_0", this.item_cnt)
                        .AddParam("expedition_no", this.expedition_no);

        NetworkManager.GET(this, url, ver);
    }

	protected override void OnSuccess ()
	{
		base.OnSuccess ();

		var user = Reef.user;

        // The whole expedition list goes to UpdateDoingExpeditions at once, even when it is empty.
        user.expedition.UpdateDoingExpeditions(response.e_list);

        var c = response.i_list.Count;
        for (var i = 0; i < c; i++)
        {
            var item_info = response.i_list[i];
            // Items here go through UpdateItem, while the rune, box and battle requests use
            // AddOrUpdateItem.
            user.inventory.UpdateItem(item_info);
        }
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;

            return GameString.GetStringFormat("err_setShortenExpeditionRequest", response.error);
        }
    }
}
