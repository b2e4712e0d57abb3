/*
 * Requests the user's ability list by u_num and device identifier. On success it hands the parsed
 * list to the current user's ability object through GetAbility.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetAbilityRequest : LoaderRequest<GetAbilityResponse>
{
    const string ver = "v4";
    const string target = "/ability/getAbility.php";

	string unum;
    string udid;
    
    public GetAbilityRequest(string unum)
        : base(ver, target)
    {
        this.unum = unum;
        string uri = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

		var user = Reef.user;
		var ability = user.ability;
		// response.list always exists here, because GetAbilityResponse creates it when the
		// response is constructed.
		ability.GetAbility(response.list);
    }

    public override string displayError
    {
        get
        {
            var error = base.displayError;
            if(!string.IsNullOrEmpty(error))
                return error;

            // Base error text wins. Otherwise "err_getAbility" is formatted with the server error.
            return GameString.GetStringFormat("err_getAbility", response.error);
        }
    }
}
