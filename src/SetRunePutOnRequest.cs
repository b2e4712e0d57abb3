/*
 * Equips a rune on a character in a given slot and refreshes the local characters, runes and party
 * status from the server's reply. The constructor sends the GET at once with char_no, the rune
 * number and the slot index, and the shared SetRuneResponse parses the reply. OnSuccess updates
 * characters first, then runes, and recomputes party status last.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetRunePutOnRequest : LoaderRequest<SetRuneResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "rune/setRunePutOn.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;
    string char_no;     // 캐릭터 번호
    string rune_no;     // 룬 번호
    int rune_idx;       // 장착 슬롯 번호 1 ~ 6

    public SetRunePutOnRequest(string unum,
                               string char_no,
                               string rune_no,
                               int rune_idx)
        : base(ver, target)
    {
        this.unum = unum;
        this.char_no = char_no;
        this.rune_no = rune_no;
        this.rune_idx = rune_idx;

        string url = target.SetParam("u_num", this.unum)
                           .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                           .AddParam("char_no", this.char_no)
                           .AddParam("rune_num", this.rune_no)
                           .AddParam("rune_idx", this.rune_idx);
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        var ccount = response.clist.Count;
        for(var i=0; i<ccount; i++)
        {
            var res = response.clist[i];
            user.AddorUpdateCharacter(res, false);
        }

        var rcount = response.rlist.Count;
        for(var i=0; i<rcount; i++)
        {
            var res = response.rlist[i];
            user.runes.AddOrUpdateItem(res);
        }

        // Called only after both the character and the rune updates have been applied.
        Reef.user.parties.UpdateCharacterStatusInParty();
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;

            // Falls back to the rune put-on error text with the server's error value when the base
            // class gives no message.
            return GameString.GetStringFormat("err_setruneputon", response.error);
        }
    }
}
