/*
 * Fetches the user's character inventory by sending u_num and the device identifier. On success,
 * each CharacterResponse from GetCharInvenResponse is passed in server order to
 * AddorUpdateCharacter, with false as the second argument.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetCharInvenRequest : LoaderRequest<GetCharInvenResponse>
{
    const string ver = "v4";
    const string target = "character/getCharacterInfo.php";

    string unum;
	string udid;

    public GetCharInvenRequest(string unum) : base(ver, target)
    {

		User user = Reef.user;
        this.unum = unum;

        var input = target
			.SetParam("u_num", this.unum)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        NetworkManager.GET(this, input, ver);

    }

    protected override void OnSuccess()
    {
	    base.OnSuccess();
		
        User user = Reef.user;
		
		int maxCount = response.list.Count;
		for(int i = 0; i < maxCount; i++)
		{
            CharacterResponse charResponse = response.list[i];
			// This loop only adds or updates. Characters missing from the reply are not removed by
			// it.
			user.AddorUpdateCharacter(charResponse, false);
		}
		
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
            // Reached only when the base class gives no message; the server's error fills the
            // err_getchar format.
            return GameString.GetStringFormat("err_getchar", response.error);
        }
    }

}
