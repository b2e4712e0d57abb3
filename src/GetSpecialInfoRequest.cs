/*
 * Fetches a user's special dungeon info: the constructor builds the query from the user number and
 * this device's identifier and passes it to NetworkManager.GET, and displayError supplies the
 * failure message.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetSpecialInfoRequest : LoaderRequest<GetSpecialInfoResponse>
{
    const string ver    = "v4";
    const string target = "specialdungeon/getSpecialdungeonInfo.php";

    string unum;

    public GetSpecialInfoRequest(string unum) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
                .SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			// This fallback is reached only when the base class has no message; the response's
			// error value is inserted into the err_getspecialinfo string.
			return GameString.GetStringFormat("err_getspecialinfo", response.error);
        }
    }
}
