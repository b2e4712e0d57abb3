/*
 * Reports the end of a special dungeon battle and adds the rewarded items to the inventory. The
 * constructor sends the battle number as b_num together with a status code. The response builds
 * items, which is empty when item_info is absent. OnSuccess merges each item, then passes the same
 * list to CheckNewCore with true.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetSpecialInfoEndResponse : ReefResponse
{
    public BaseResponse br;
    public List<ItemResponse> items;

    protected override void FromJson(Dictionary<string, object> j)
    {
        base.FromJson(j);
        if (!result) return;
        
        // Created before the key check, so after a successful result items is never null.
        items = new List<ItemResponse>();
        if( j.ContainsKey("item_info") )
        {
            var infoList = j.GetList("item_info");
            foreach (var item in infoList)
            {
                var info = new ItemResponse();
                info.FromJson(item as Dictionary<string,object>);
                items.Add(info);
            }
        }
    }
}

public class SetSpecialInfoEndRequest : LoaderRequest<SetSpecialInfoEndResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "specialdungeon/setSpecialdungeonEnd.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string u_num;
    string udid;
    
    int b_num;
    int status;
    
    public SetSpecialInfoEndRequest(string u_num, int b_num, int status) : base(ver, target)
    {
        this.u_num = u_num;
        this.b_num = b_num;
        this.status = status;

        string url = target.SetParam("u_num", this.u_num)
                        .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                        .AddParam("b_num", this.b_num)
                        .AddParam("status", this.status);

        // The request is sent as soon as the object is built.
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        int count = response.items.Count;
        for(int i=0; i<count; i++)
        {
            ItemResponse item = response.items[i];
            // Each reward goes through AddOrUpdateItem before the whole list is checked below.
            user.inventory.AddOrUpdateItem(item);
        }        

        // 도감 체크.
        NewCharacterManager.CheckNewCore(response.items, true);        
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;
            
            // Falls back to the special dungeon end error text with the server's error value.
            return GameString.GetStringFormat("err_setspecialinfoend", response.error);
        }
    }
}
