/*
 * Finishes opening a box and applies its results: TP from base_info, box slots and rewarded items.
 * The response parses base_info when present, builds five BoxResponse objects from the first
 * box_info element, and turns item_info into a list. OnSuccess sets tp to the sum of eTp and rTp,
 * passes boxes 1 to 4 to SetBox, merges the items, and then runs CheckNewCore on them with false.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetTitanBoxEndResponse : ReefResponse
{
    public BaseResponse br;
    public List<BoxResponse> boxes;
    public List<ItemResponse> items;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        if (!result) return;

        if (json.ContainsKey("base_info"))
        {
            br = new BaseResponse();
            br.FromJson(json.GetTable("base_info"));
        }

        // boxes is created before the element check, so it is empty rather than null when the
        // first box_info element is not a dictionary.
        this.boxes = new List<BoxResponse>();

        var temp = json.GetList("box_info");
        var boxList = temp[0] as Dictionary<string, object>;

        if (boxList != null)
        {
            // Same fixed five as the start request, all parsing the one shared dictionary.
            for (int i = 0; i < 5; ++i)
            {
                BoxResponse res = new BoxResponse(i);
                res.FromJson(boxList);
                boxes.Add(res);
            }
        }

        this.items = new List<ItemResponse>();

        var itemList = json.GetList("item_info");
        foreach (var item in itemList)
        {
            var info = new ItemResponse();
            info.FromJson(item as Dictionary<string, object>);
            items.Add(info);
        }
    }
}


[Version("v4")]
public class SetTitanBoxEndRequest : LoaderRequest<SetTitanBoxEndResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "box/setTitanBoxEnd.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;

    int idx;

    public SetTitanBoxEndRequest(string unum, int idx) : base(ver, target)
    {
        this.unum = unum;
        this.idx = idx;

        string url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("box_idx", this.idx);
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        if (response.br != null)
        {
            // TP is the sum of the two parts; for example, eTp 30 and rTp 20 set user.tp to 50.
            user.tp = response.br.eTp + response.br.rTp;
        }

        var bcount = response.boxes.Count;
        // Starts at 1, so as in the start request boxes[0] is not passed to SetBox.
        for (var i = 1; i < bcount; i++)
        {
            var res = response.boxes[i];            
            user.boxes.SetBox(res);
        }

        var icount = response.items.Count;
        for (var i = 0; i < icount; i++)
        {
            ItemResponse item = response.items[i];
            user.inventory.AddOrUpdateItem(item);
        }

        // 도감 체크.
        NewCharacterManager.CheckNewCore(response.items, false);
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;
            // Falls back to the err_setopenboxend text when the base class has no message.
            return GameString.GetStringFormat("err_setopenboxend", response.error);
        }
    }
}
