/*
 * Removes the rune in one equip slot of a character and applies the reply the same way equipping
 * does: characters, then runes, then party status. No rune number is sent, so char_no and the slot
 * index alone say what is taken off. SetRuneResponse parses the reply, so the rune and character
 * lists come from rune_info and character_info.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetRuneTakeOffRequest : LoaderRequest<SetRuneResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "rune/setRuneTakeOff.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;
    string char_no;     // 캐릭터 번호
    int rune_idx;       // 장착 슬롯 번호 1 ~ 6

    public SetRuneTakeOffRequest(string unum,
                                 string char_no,
                                 int rune_idx)
        : base(ver, target)
    {
        this.unum = unum;
        this.char_no = char_no;
        this.rune_idx = rune_idx;

        string url = target.SetParam("u_num", this.unum)
                           .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                           .AddParam("char_no", this.char_no)
                           .AddParam("rune_idx", this.rune_idx);
        // Creating the object sends the request, and there is no separate send step.
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        var ccount = response.clist.Count;
        for (var i = 0; i < ccount; i++)
        {
            var res = response.clist[i];
            user.AddorUpdateCharacter(res, false);
        }

        var rcount = response.rlist.Count;
        for (var i = 0; i < rcount; i++)
        {
            var res = response.rlist[i];
            user.runes.AddOrUpdateItem(res);
        }

        // Party status is refreshed only after both the character list and the rune list are
        // updated.
        Reef.user.parties.UpdateCharacterStatusInParty();
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;

            // Reuses the put-on error key, so a failed take-off shows the same message format as a
            // failed put-on.
            return GameString.GetStringFormat("err_setruneputon", response.error);
        }
    }
}
