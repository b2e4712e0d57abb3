/*
 * Reports a tower floor battle result and applies the rewards: gold, items and character
 * experience. The constructor maps the battle result to status 2 for a win and 3 for anything
 * else, and sends the floor, the battle number and p_idx. The response reads gold from base_info
 * and builds the item and character-experience lists. OnSuccess turns response.gold from the new
 * total into the amount gained, records each character's old level and experience before adding
 * experience, and runs CheckNewCore on the items.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetTowerBattleEndResponse : ReefResponse
{
    public int gold;
    public int exp;
    public List<CharExpResponse> listChar;
    public List<ItemResponse> listItem;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        if (!result) return;
        
        var temp = json.GetTable("base_info");
        // This is the user's new gold total, not the amount gained; OnSuccess converts it.
        gold = temp.GetInt("gold");

        listItem = new List<ItemResponse>();        
        var itemList = json.GetList("item_info");
        foreach (var item in itemList)
        {
            var i = new ItemResponse();
            i.FromJson(item as Dictionary<string,object>);
            listItem.Add(i);
        }

        listChar = new List<CharExpResponse>();
        var characterList = json.GetList("character_info");

        foreach (var item in characterList)
        {
            var character = new CharExpResponse();
            character.FromJson(item as Dictionary<string,object>);
            listChar.Add(character);
        }
    }
}

public class SetTowerBattleEndRequest : LoaderRequest<SetTowerBattleEndResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "/titan_top/setTitanTopEnd.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string u_num;
    string udid;

    int b_status;
    int b_num;
    int top_num;
    int p_idx;
    
    public SetTowerBattleEndRequest(string u_num, int floor, int b_num, BattleResultType result, int pidx) : base( ver, target )
    {
        this.u_num = u_num;
        this.top_num = floor;
        this.b_num = b_num;
        // Any result other than Win is sent as 3, not only a loss.
        this.b_status = (result == BattleResultType.Win) ? 2 : 3;   // 클리어=2/실패=3
        this.p_idx = pidx;

        string url = target.SetParam("u_num", this.u_num)
                        .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                        .AddParam("top_num", this.top_num)
                        .AddParam("b_num", this.b_num)
                        .AddParam("status", this.b_status)
                        .AddParam("p_idx", this.p_idx);

        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        // For example, a total of 1500 with 1200 held leaves response.gold at 300 and user.gold at
        // 1500; the held amount must be read before user.gold is overwritten.
        int gcount = response.gold;
        response.gold = gcount - user.gold;
        user.gold = gcount;

        gcount = response.listItem.Count;
        for( int i = 0; i < gcount; i++ )
        {
            ItemResponse item = response.listItem[i];
            user.inventory.AddOrUpdateItem(item);
        }
        
        var count = response.listChar.Count;
        for (var i = 0; i < count; i++)
        {
            var charInfo = response.listChar[i];
            var character = user.characters[charInfo.char_no];

            // Old values are captured before AddExp, so charInfo keeps the level and experience
            // from before the gain; reversing the order would record the values after it.
            charInfo.old_lv = character.maxLv;
            charInfo.old_exp = character.exp;            
            character.AddExp((int)charInfo.add_exp);

            // Overwritten on each pass, so response.exp holds the last character's gain, and it
            // stays 0 when no characters came back.
            response.exp = (int)charInfo.add_exp;
        }

        // 도감 체크.
        NewCharacterManager.CheckNewCore(response.listItem, true);
    }
}
