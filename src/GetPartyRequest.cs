using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The user's parties of one type (all by default), in the party_info list that setPartyInfo
/// answers with. Each entry goes where its type keeps it: normal parties by p_idx (set above 0
/// marks the main one), tower and colosseum to their single party, expedition parties by p_idx.
/// </summary>
[Version("v4")]
public class GetPartyRequest : LoaderRequest<SetPartyResponse>
{
    const string ver = "v4";
    const string target = "party/getPartyInfo.php";

    public GetPartyRequest(string unum, PartyType type) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("type", (int)type);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        User user = Reef.user;

        for (int i = 0, max = response.list.Count; i < max; ++i)
        {
            PartyResponse data = response.list[i];
            Party party;
            switch ((PartyType)data.type)
            {
                case PartyType.normal:
                    party = user.parties[data.p_idx];
                    party.isMain = data.set > 0;
                    if (party.isMain)
                        user.parties.main_idx = data.p_idx;
                    break;
                case PartyType.tower:
                    party = user.towerParty;
                    break;
                case PartyType.colosseum:
                    party = user.colosseumParty;
                    break;
                case PartyType.expedition:
                    party = user.expedition.parties[data.p_idx];
                    break;
                default:
                    continue;
            }

            party.SetMember(0, user.characters[data.char_no_0]);
            party.SetMember(1, user.characters[data.char_no_1]);
            party.SetMember(2, user.characters[data.char_no_2]);
            party.SetMember(3, user.characters[data.char_no_3]);
            party.SetMember(4, user.characters[data.char_no_4]);
            party.status = data.status;
        }

        Party.changed = true;
        user.characters.UpdateCharacterStatus();
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getparty", response.error);
        }
    }
}
