/*
 * Asks the server to make a rune of the given kind and merges the returned runes, items and gold
 * into the local user. The constructor builds the GET query from the user number, the device
 * identifier and make_no and sends it at once, so creating the object is what issues the call.
 * SetRuneResponse, which the put-on and take-off requests also use, turns each info array that is
 * present into a typed list and leaves the list null when its key is absent. OnSuccess then
 * applies rlist and ilist entry by entry and copies gold only when base_info came back.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetRuneMakeRequest : LoaderRequest<SetRuneResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    const string target = "rune/setRuneMake.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;
    string make_no;  // 생성할 룬 종류 코드

    public SetRuneMakeRequest(string unum, string make_no)
        : base(ver, target)
    {
        this.unum = unum;
        this.make_no = make_no;
        
        string url = target.SetParam("u_num", this.unum)
                        .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                        .AddParam("make_no", this.make_no);
        
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        // Runes are merged before items, each one through AddOrUpdateItem in the order the server
        // listed them.
        var rcount = response.rlist.Count;
        for (var i=0; i<rcount; i++)
        {
            var res = response.rlist[i];
            user.runes.AddOrUpdateItem(res);
        }
        
        var icount = response.ilist.Count;
        for(var i=0; i<icount; i++)
        {
            var res = response.ilist[i];
            user.inventory.AddOrUpdateItem(res);
        }

        // base_info is optional in the reply, so gold keeps its old value when br was not parsed.
        if( response.br != null )
        {
            user.gold = response.br.gold;
        }
    }

    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            // A message from the base class wins; only when it is null or empty is the rune-make
            // error text formatted with the server's error value.
            if ( !string.IsNullOrEmpty(msg) == true ) return msg;

            return GameString.GetStringFormat("err_setRunemake", response.error);
        }
    }
}
[Version("v4")]
public class SetRuneResponse : ReefResponse
{
    public List<RuneResponse> rlist;
    public List<CharacterResponse> clist;
    public List<ItemResponse> ilist;
    public BaseResponse br;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        // On a failed result nothing below runs, so rlist, clist, ilist and br all stay null.
        if (!result) return;

        // Each section is parsed only if its key exists, and a missing key leaves that list null
        // rather than empty.
        if(json.ContainsKey("rune_info"))
        {
            rlist = new List<RuneResponse>();

            var runeList = json.GetList("rune_info");
            foreach (var item in runeList)
            {
                var rune = new RuneResponse();
                rune.FromJson(item as Dictionary<string, object>);
                rlist.Add(rune);
            }
        }

        if(json.ContainsKey("character_info"))
        {
            clist = new List<CharacterResponse>();

            var charList = json.GetList("character_info");
            foreach (var item in charList)
            {
                var ch = new CharacterResponse();
                ch.FromJson(item as Dictionary<string, object>);
                clist.Add(ch);
            }
        }

        if (json.ContainsKey("item_info"))
        {
            ilist = new List<ItemResponse>();

            var itemList = json.GetList("item_info");
            foreach (var item in itemList)
            {
                var it = new ItemResponse();
                it.FromJson(item as Dictionary<string, object>);
                ilist.Add(it);
            }
        }
		
	    if(json.ContainsKey("base_info"))
        {
		    br = new BaseResponse();		
		    br.FromJson( json.GetTable("base_info") );
	    }
    }
}
