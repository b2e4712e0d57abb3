/*
 * Turns a soul piece ability group on or off on the server, and the client keeps no data from the
 * reply. The constructor sends group under the key ability_group and passes the activation string
 * through unchanged. The response parses only what ReefResponse reads, and OnSuccess does nothing
 * beyond the base class, so no local user state changes here.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetSoulPieceActivationResponse : ReefResponse
{
    //----------------------------------------------------
    // JSON 포멧 파싱 함수
    //----------------------------------------------------
    protected override void FromJson (Dictionary<string, object>json)
	{
		base.FromJson (json);
		
		// Nothing follows this check, so the response holds only the base result fields.
		if(result == false) return;
    }
}



[Version("v4")]
public class SetSoulPieceActivationRequest : LoaderRequest<SetSoulPieceActivationResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "/soulpiece/setSoulPieceActivation.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;

    int group;
    string activation;

    public SetSoulPieceActivationRequest(string unum,
                                        int group,
                                        string activation) : base(ver, target)
    {
        this.unum = unum;

        this.group = group;
        this.activation = activation;

        // The group field is sent as ability_group.
        string url = target.SetParam("u_num", this.unum)
                           .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                           .AddParam("ability_group", this.group)
                           .AddParam("activation", this.activation);

        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;

            // Soul piece activation error text is used when the base class has no message.
            return GameString.GetStringFormat("err_setSoulPieceActivation", response.error);
        }
    }
}
