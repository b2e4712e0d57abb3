/*
 * Starts a battle on a tower floor and returns the battle number the server assigns. The
 * constructor sends the floor under the key top_num. The response reads b_num from the battle_info
 * table, where the special dungeon start reads element 0 of a list. OnSuccess does only the base
 * work, so no user state changes here.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetTowerBattleStartResponse : ReefResponse
{
    public int b_num;
    
    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        if( !result ) return;
        
        var temp = json.GetTable("battle_info");
        // b_num stays 0 when result is false, because parsing returns before this line.
        b_num = temp.GetInt("b_num");
    }
}

public class SetTowerBattleStartRequest : LoaderRequest<SetTowerBattleStartResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "/titan_top/setTitanTopStart.php";
    
    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string u_num;
    string udid;

    int t_num;
    public SetTowerBattleStartRequest(string u_num, int floor) : base( ver, target )
    {
        this.u_num = u_num;
        this.t_num = floor;

        string url = target.SetParam("u_num", this.u_num)
                        .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                        .AddParam("top_num", this.t_num);

        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
    }
}
