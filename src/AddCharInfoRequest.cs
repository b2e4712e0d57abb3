/*
 * Sends the add-character call as soon as the object is constructed. On success it merges every
 * character in the reply into the current user.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class AddCharInfoRequest : LoaderRequest<AddCharInfoResponse>
{
    const string ver = "v4";
    const string target = "character/addCharInfo.php";

	string unum;
    string udid;
    string char_no;
    string item_no;   

    public AddCharInfoRequest(string unum, string char_no, string item_no)
        : base(ver, target)
    {
        var user = Reef.user;
        this.unum = unum;
        this.char_no = char_no;
        this.item_no = item_no;
        // The query carries u_num, the device's unique identifier as udid, char_no and item_no.
        // The GET is issued from the constructor, so creating the request starts the call.
        string uri = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("char_no", this.char_no).AddParam("item_no", this.item_no);
        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        // Each parsed CharacterResponse goes to AddorUpdateCharacter, in the order the server
        // listed them.
        for(int i=0, cnt=response.list.Count; i<cnt; i++)
        {
            var data = response.list[i];
            user.AddorUpdateCharacter(data);
        }
    }

    public override string displayError
    {
        get
        {
            // A message from the base class takes priority. Only when it is empty is "err_getchar"
            // formatted with the server's error.
            var error = base.displayError;
            if(!string.IsNullOrEmpty(error))
                return error;

            return GameString.GetStringFormat("err_getchar", response.error);
        }
    }
}
