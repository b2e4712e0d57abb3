/*
 * Raises one skill of a character and copies the new skill levels, items and gold into the local
 * user. The constructor sends char_no, the slot as slot_num and the skill as skill_no. FromJson
 * reads each character entry's skill_up_result flag and stops at the first false one, so up_result
 * reports the outcome and item and base data are parsed only past that point. OnSuccess writes
 * skill levels 0 to 4 onto the matching local character, then merges items and sets gold when they
 * are present.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetSkillupResponse : ReefResponse
{
    // ----------------------------------------
    // response 변수 추가
    // ----------------------------------------
    public bool up_result;  // 스킬 레벨업 성공 여부 (bool)
    public BaseResponse br;
    public List<CharacterResponse> list;
    public List<ItemResponse> i_list;

    // ----------------------------------------
    // Json 파싱함수
    // : 서버로부터 JSON 데이터를 받아서 파싱
    // ----------------------------------------
    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        // ----------------------------------------
        // 부모클래스 ReefResponse의 객체 result의 결과에 의해서 처리한다.
        // 오류가 발생했을때 false, 정상적으로 처리 되었을때 true
        // ----------------------------------------
        if (!result) return;

        // list is created before the loop, so it is non-null even when parsing stops early.
        list = new List<CharacterResponse>();
        var infos = json.GetList("character_info");
        foreach (var info in infos)
        {
            // ----------------------------------------
            // CharacterResponse 클래스를 생성한다.
            // 서버로부터 받을 데이터 항목에 대한 Json 파싱 작업은
            // CharacterResponse 클래스 안에서 자동으로 이루어진다.
            // ----------------------------------------
            var character = new CharacterResponse();

            var item = info as Dictionary<string, object>;
            // An entry without the flag leaves up_result unchanged and is parsed as plain
            // character data.
            if (item.ContainsKey("skill_up_result"))
            {
                // bool.Parse accepts "True" or "False" in any letter case and throws a
                // FormatException on other text such as "1".
                up_result = bool.Parse(item["skill_up_result"].ToString());
                if (!this.up_result)
                {
                    // Returning here skips the remaining characters and both later sections, so
                    // i_list and br stay null; a false flag on the first entry leaves list empty.
                    return;
                }
            }

            character.FromJson(item);

            list.Add(character);
        }

        i_list = new List<ItemResponse>();
        if(json.ContainsKey("item_info"))
        {
            var infoList = json.GetList("item_info");

            foreach (var item in infoList)
            {
                var info = new ItemResponse();
                info.FromJson(item as Dictionary<string,object>);
                i_list.Add(info);
            }
        }
		
	    if(json.ContainsKey("base_info"))
        {
		    br = new BaseResponse();		
		    br.FromJson( json.GetTable("base_info") );
	    }
    }
}

[Version("v4")]
public class SetSkillupRequest : LoaderRequest<SetSkillupResponse>
{
    //---------------------------------------------------------
    // 문서 버전
    //---------------------------------------------------------
    const string ver = "v4";

    //---------------------------------------------------------
    // 프로토콜 주소
    //---------------------------------------------------------
    
    const string target = "character/setCharSkillUp.php";

    //---------------------------------------------------------
    // 입력 파라미터
    //---------------------------------------------------------
    string unum;
    string udid;

    string char_no;
    int s_idx;
    int s_num;


    public SetSkillupRequest(string unum, string char_no, int s_idx, int s_num) : base(ver, target)
    {
        this.unum = unum;

        this.char_no = char_no;
        this.s_idx = s_idx;
        this.s_num = s_num;

        string url = target.SetParam("u_num", this.unum)
                           .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
						   .AddParam("char_no", this.char_no)
                           .AddParam("slot_num", this.s_idx)
                           .AddParam("skill_no", this.s_num);
		
        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        User user = Reef.user;


        int count = response.list.Count;
        for (int i = 0; i < count; i++)
        {
            CharacterResponse character_info = response.list[i];
            Character c = user.characters.FindCharacter(character_info.char_no);

            // All five skill slots are overwritten from the reply, not only the slot that was
            // raised.
            c.skills[0].level = character_info.skill_lv_0;
            c.skills[1].level = character_info.skill_lv_1;
            c.skills[2].level = character_info.skill_lv_2;
            c.skills[3].level = character_info.skill_lv_3;
            c.skills[4].level = character_info.skill_lv_4;
        }

        // i_list is null when parsing stopped at a failed level-up, and that case counts as zero
        // items.
        count = response.i_list != null ? response.i_list.Count : 0;
        for(int i=0; i<count; i++)
        {
            var res = response.i_list[i];
            user.inventory.AddOrUpdateItem(res);
        }

        // Gold is updated only when base_info was parsed.
        if (response.br != null) user.gold = response.br.gold;
    }
    
    public override string displayError
    {
        get
        {
            var msg = base.displayError;
            if (!string.IsNullOrEmpty(msg) == true) return msg;

            return GameString.GetStringFormat("err_skillup", response.error);
        }
    }
}
