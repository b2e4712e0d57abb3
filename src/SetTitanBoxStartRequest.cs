/*
 * Starts opening the box at one index and refreshes the user's box slots from the reply. The
 * response takes the first element of box_info and builds five BoxResponse objects from that same
 * dictionary, each constructed with its index 0 to 4. OnSuccess then passes the entries at indexes
 * 1 to 4 to SetBox; the entry at index 0 is parsed but not applied here.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetTitanBoxStartResponse : ReefResponse
{
    public List<BoxResponse> boxes;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        
        if (!result) return;

        var temp = json.GetList("box_info");
        // Only element 0 of box_info is read, and all five BoxResponse objects parse this same
        // dictionary.
        var boxList = temp[0] as Dictionary<string, object>;

        // If that element is not a dictionary, boxes stays null.
        if (boxList == null) return;

        this.boxes = new List<BoxResponse>();

        // Five is a fixed count; for example, i = 3 builds BoxResponse(3), which then reads from
        // boxList.
        for (int i = 0; i < 5; ++i)
        {
            BoxResponse res = new BoxResponse(i);
            res.FromJson(boxList);
            this.boxes.Add(res);
        }
    }
}

[Version("v4")]
public class SetTitanBoxStartRequest : LoaderRequest<SetTitanBoxStartResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "box/setTitanBoxStart.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;

    int idx;

    public SetTitanBoxStartRequest(string unum, int idx) : base(ver, target)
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

        var bcount = response.boxes.Count;
        // Starts at 1, so boxes[0] is not passed to SetBox.
        for (var i = 1; i < bcount; i++)
        {
            var res = response.boxes[i];
            user.boxes.SetBox(res);
        }
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;
            return GameString.GetStringFormat("err_settitanboxstart", response.error);
        }
    }
}
