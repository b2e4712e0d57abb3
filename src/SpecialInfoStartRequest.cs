/*
 * Starts a special dungeon battle and returns the battle number the server assigns. The dungeon
 * and ano values go straight into the query without being stored in fields. The response reads
 * b_num from the first element of battle_info. With no OnSuccess override, the request leaves user
 * state alone and the result stays in response.b_num.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetSpecialInfoStartResponse : ReefResponse
{
    public int b_num;

    protected override void FromJson(Dictionary<string, object> j)
    {
        base.FromJson(j);
        if (!result) return;
        
        // Only element 0 of battle_info is read, so the list must hold at least one dictionary
        // with b_num.
        var info = j.GetList("battle_info")[0] as Dictionary<string,object>;
        b_num = info.GetInt("b_num");
    }
}

public class SetSpecialInfoStartRequest : LoaderRequest<SetSpecialInfoStartResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "specialdungeon/setSpecialdungeonStart.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string u_num;
    string udid;
    

    /// <summary>
    /// dno is sent under the key dungeon, and ano under its own name.
    /// </summary>
    public SetSpecialInfoStartRequest(string u_num, string dno, string ano) : base(ver, target)
    {
        this.u_num = u_num;        

        string url = target.SetParam("u_num", this.u_num)
                        .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                        .AddParam("dungeon", dno)
                        .AddParam("ano", ano);

        NetworkManager.GET(this, url, ver);
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;
            
            // Special dungeon start error text is used when the base class has no message.
            return GameString.GetStringFormat("err_setspecialinfostart", response.error);
        }
    }
}
