/*
 * Defines response parsers and request objects for game server calls: ability enhancement, account
 * linking and reset, achievements, and area start, end, status and mission updates. Each request
 * constructor builds a query on its endpoint path with the player number and device identifier,
 * then at once hands itself to NetworkManager.GET, so every field it needs must be set before that
 * call. Responses derive from ReefResponse, whose FromJson reads the shared result, error, user
 * level and server time fields before the subclass parses its own lists; subclasses stop parsing
 * when result is false. When a request succeeds, OnSuccess copies the parsed data into the shared
 * Reef.user state, and displayError falls back to a localized message that embeds the server error
 * code. Helper classes such as CellRewardResponse each parse one nested JSON table and return
 * false only when that table is null.
 */
using System.Collections.Generic;
using System.Security.Policy;
using Galrarel;
using Galrarel.Network;
using UnityEngine;
using System;

/**
 * 리프 응답 기본 오브젝트
 */

[Version("v4")]
public class ReefResponse : Response
{
    public ReefResponse() : base() { }

    /// <summary>
    /// Parses the fields every reply shares. Each value arrives as a string, so it is cast and then
    /// parsed. A missing required key throws KeyNotFoundException from the dictionary indexer, and
    /// a value that cannot be parsed throws FormatException.
    /// </summary>
    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        // bool.Parse accepts only "True" or "False", in any letter case and with surrounding
        // whitespace. The error and message keys are read only when result is false, so successful
        // replies need not carry them.
        result = bool.Parse((string)json["result"]);
        if (!result) {
            error = (string)json["error"];
            message = (string)json["message"];
        } // if..

        // Only the presence of u_lv gates this block, yet u_exp, m_a_cnt and m_a_dtm are read
        // inside it without checks, so the server must send all four keys together.
        if (json.ContainsKey("u_lv")) {
            // 유저 레벨, 경험치, AP를 갱신한다.
            int u_lv = int.Parse((string)json["u_lv"]);
            int u_exp = int.Parse((string)json["u_exp"]);
            int ap = int.Parse((string)json["m_a_cnt"]);
            int ap_dtm = int.Parse((string)json["m_a_dtm"]);

            User user = Reef.user;
            user.level = u_lv;
            user.exp = u_exp;
            user.ap = ap;
            user.lastApUpdated = ap_dtm;

            // levelup is read after level and exp were written, so it reflects the state these
            // assignments produced; the popup is given the user and 2f.
            if (user.levelup) {
                FloatingUserLevelup.Show(user, 2f);
            }
        } // if..

        // utime is optional. When present it is stored on the response and passed to
        // RealTime.Sync, so the client clock follows the server value.
        if (json.ContainsKey("utime")) {
            this.utime = int.Parse((string)json["utime"]);
            RealTime.Sync(this.utime);
        } // if..
    }

} // class..

// 룬 정보
public class RuneResponse {
    public string rune_num = "0";
    public string rune_no = "0";
    public int rune_grade = 0;
    public int rune_cnt = 0;
    public int status = 0;
    public int reg_dtm = 0;

    public RuneResponse() {
    }

    /// <summary>
    /// Copies six rune fields through the GetString and GetInt helpers. It returns false and leaves
    /// every field at its default ("0" or 0) when json is null, and true otherwise.
    /// </summary>
    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;

        this.rune_num = json.GetString("rune_num");
        this.rune_no = json.GetString("rune_no");
        this.rune_grade = json.GetInt("rune_grade");
        this.rune_cnt = json.GetInt("rune_cnt");
        this.status = json.GetInt("status");
        this.reg_dtm = json.GetInt("reg_dtm");

        return true;
    }
} // class..

/// <summary>
/// Reply to an ability enhancement, carrying the updated ability entries, a base table and the
/// granted items.
/// </summary>
[Version("v4")]
public class SetAbilityLevelupResponse : ReefResponse
{
    /// <summary>
    /// br is created before the base_info check, so after a successful parse it is non-null even
    /// when base_info is absent, and OnSuccess can read del_gold without a null check.
    /// </summary>
    public BaseResponse br;
    public List<AbilityResponse> list = new List<AbilityResponse>();
    public List<ItemResponse> items = new List<ItemResponse>();

    public SetAbilityLevelupResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        // When result is false, the lists keep their initial empty instances and br stays null.
        if (!result) return;

        var ability_info = json.GetList("ability_info");
        // Each entry is cast with as, so an entry that is not a table reaches
        // AbilityResponse.FromJson as null.
        foreach (object item in ability_info) {
            var res = new AbilityResponse();
            res.FromJson(item as Dictionary<string, object>);
            list.Add(res);
        }

        br = new BaseResponse();
        if (json.ContainsKey("base_info")) {
            br.FromJson(json.GetTable("base_info"));
        }

        // items is replaced with a fresh list here, which discards the instance created by the
        // field initializer.
        this.items = new List<ItemResponse>();
        var itemList = json.GetList("item_info");
        foreach (object item in itemList)
        {
            ItemResponse res = new ItemResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.items.Add(res);
        }
    }
}

[Version("v4")]
public class SetAbilityLevelupRequest : LoaderRequest<SetAbilityLevelupResponse>
{
    const string ver = "v4";
    const string target = "/ability/setAbilityEnhance.php";

    string unum;
    string udid;
    int job, idx;

    /// <summary>
    /// Builds a query of u_num, udid, ability_job and ability_no and sends it at once. The fields
    /// are assigned before the URL is built because the request is dispatched from inside the
    /// constructor.
    /// </summary>
    public SetAbilityLevelupRequest(string unum, int job, int idx) : base(ver, target)
    {
        this.unum = unum;
        this.job = job;
        this.idx = idx;
        var url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("ability_job", this.job)
            .AddParam("ability_no", this.idx);

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Applies the result in a fixed order. Gold is first reduced by br.del_gold, then each
    /// returned item is added or updated in the inventory, and last the ability manager reloads
    /// from the parsed list.
    /// </summary>
    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        user.UseMoney(MoneyType.GOLD, this.response.br.del_gold);

        for(int i = 0, max = this.response.items.Count; i < max; ++i) {
            ItemResponse item = this.response.items[i];
            user.inventory.AddOrUpdateItem(item);
        }

        var am = user.ability;
        // Only GetAbility is guarded. Any exception from it shows an error alarm instead of
        // propagating, and by then gold and items have already been applied.
        try {
            am.GetAbility(response.list);
        } catch {
            SystemLayer.ShowAlarm(GameString.GetString("label_error"), GameString.GetString("err_setAbilityEnhance"));
        }
    }

    /// <summary>
    /// Prefers the base class message. Only when that is null or empty does it format
    /// err_setAbilityEnhance with the server error code.
    /// </summary>
    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAbilityEnhance", this.response.error);
        } // get..
    } // displayError..
}

/// <summary>
/// Links the account to an external login and refreshes the stored account data from a
/// UserResponse.
/// </summary>
public class SetAccountRequest : LoaderRequest<UserResponse>
{
    const string ver = "v4";
    const string target = "login_new/setAccount.php";

    // constructor.
    public SetAccountRequest(string unum, UserType utype, string id) : base(ver, target)
    {
        var url = target.SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("u_type", utype.ToString());
        switch (utype) {
            case UserType.G: url = url.AddParam("google_id", id); break;
            case UserType.I: url = url.AddParam("game_center_id", id); break;
        }

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Copies six account fields from the reply into user.account, then records the server name.
    /// </summary>
    protected override void OnSuccess() {
        base.OnSuccess();

        var user = Reef.user;
        user.account.unum = response.unum;
        user.account.utype = response.utype;
        user.account.uicon = response.uicon;
        user.account.gname = response.gname;
        user.account.nname = response.nname;
        user.account.ustatus = response.ustatus;
        // 서버 식별자
        Reef.SetServerName(response.server_name);
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAccount", response.error);
        } // get..
    }
}

/// <summary>
/// Reply to an account reset, which may carry temporary credentials.
/// </summary>
[Version("v4")]
public class SetAccountResetResponse : ReefResponse
{
    public string id;
    public string pw;

    public SetAccountResetResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        // id and pw are read from the nested idpw_temp table. Both stay null when the table is
        // missing or result is false.
        if(json.ContainsKey("idpw_temp")) {
            var idpw_temp = json.GetTable("idpw_temp");
            id = idpw_temp.GetString("id");
            pw = idpw_temp.GetString("pw");
        }
    }
}

[Version("v4")]
public class SetAccountResetRequest : LoaderRequest<SetAccountResetResponse>
{
    const string ver = "v4";
    const string target = "login_new/setAccountReset.php";

    /// <summary>
    /// Sends only u_num and udid. OnSuccess adds nothing beyond the base handling, so callers read
    /// id and pw from the response themselves.
    /// </summary>
    public SetAccountResetRequest(string unum) : base(ver, target)
    {
        var url = target.SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess() {
        base.OnSuccess();
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAccountReset", response.error);
        } // get..
    }
}
/// <summary>
/// Uses GetAchieveInfoResponse as its reply type, so a progress update returns the same shape as a
/// plain achievement query.
/// </summary>
[Version("v4")]
public class SetAchieveInfoRequest : LoaderRequest<GetAchieveInfoResponse>
{
    const string ver = "v4";
    const string target = "/quest/setAchieveInfo.php";

    string unum;

    // constructor
    public SetAchieveInfoRequest(string unum, int achieve_no, int type, int group, int goal, int add_type) : base(ver, target)
    {
        this.unum = unum;

        // goal is sent under the key goal_ing and achieve_no under achieve; the other arguments
        // use keys of the same name.
        var url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("achieve", achieve_no)
            .AddParam("type", type)
            .AddParam("group", group)
            .AddParam("goal_ing", goal)
            .AddParam("add_type", add_type);

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Passes each returned achievement to UpdateAchieveList with true as the second argument, in
    /// the order the server sent them.
    /// </summary>
    protected override void OnSuccess() {
        base.OnSuccess();
        User user = Reef.user;

        int max = response.a_list.Count;
        for(int i = 0; i < max; ++i) {
            user.achieveMgr.UpdateAchieveList(response.a_list[i], true);
        }
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAchieveInfo", response.error);
        } // get..
    }
}

[Version("v4")]
public class SetAchieveRewardResponse : ReefResponse
{
    public List<ItemResponse> ilist;
    public List<AchieveResponse> a_list;

    public SetAchieveRewardResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        // item_info is read without a presence check, while achieve_info is optional; a_list stays
        // empty when achieve_info is absent.
        this.ilist = new List<ItemResponse>();
        var item_info = json.GetList("item_info");
        foreach (object item in item_info) {
            ItemResponse res = new ItemResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.ilist.Add(res);
        }

        this.a_list = new List<AchieveResponse>();
        if (json.ContainsKey("achieve_info") ){
            // The item_info variable is reused here to hold the achievement list.
            item_info = json.GetList("achieve_info");
            foreach (object item in item_info) {
                AchieveResponse res = new AchieveResponse();
                res.FromJson(item as Dictionary<string, object>);
                this.a_list.Add(res);
            }
        }
    }
}

public class SetAchieveRewardRequest : LoaderRequest<SetAchieveRewardResponse>
{
    const string ver = "v4";
    const string target = "/quest/setAchieveReward.php";

    string unum;

    // constructor
    public SetAchieveRewardRequest(string unum, int achieve_no, int type) : base(ver, target)
    {
        this.unum = unum;

        var url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("achieve", achieve_no)
            .AddParam("type", type);

        NetworkManager.GET(this, url, ver);
    }

    protected override void OnSuccess() {
        base.OnSuccess();
        User user = Reef.user;

        // Adds or updates each granted item in the inventory in server order.
        for (int i = 0, max = this.response.ilist.Count; i < max; ++i) {
            ItemResponse ires = this.response.ilist[i];
            user.inventory.AddOrUpdateItem(ires);
        }
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAchieveReward", response.error);
        } // get..
    }
}
/**
 * 유닛이 죽고 몇 명 잡았는지에 대한 응답 오브젝트
 */
public class EndCountResponse {
    /// <summary>
    /// ano names the area whose end count SetAreaEndRequest updates.
    /// </summary>
    public string ano;
    public int end_cnt;

    public EndCountResponse() { }

    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;

        this.ano = json.GetString("ano");
        // end_cnt is read from the clear_cnt key, not from a key of its own name.
        this.end_cnt = json.GetInt("clear_cnt");
        return true;
    } // FromJson..
} // class..

public class AreaBaseRewardResponse {
    /// <summary>
    /// Every value is a SecInt cast explicitly from int, and all five start at zero.
    /// </summary>
    public SecInt lv = (SecInt)0;
    public SecInt exp = (SecInt)0;
    public SecInt gold = (SecInt)0;
    public SecInt add_exp = (SecInt)0;
    public SecInt add_gold = (SecInt)0;

    public AreaBaseRewardResponse() { }

    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;
        lv = (SecInt)json.GetInt("lv");
        exp = (SecInt)json.GetInt("exp");
        gold = (SecInt)json.GetInt("gold");
        // add_exp and add_gold are optional and keep zero when their keys are absent, while lv,
        // exp and gold are always read.
        if(json.ContainsKey("add_exp")) add_exp = (SecInt)json.GetInt("add_exp");
        if(json.ContainsKey("add_gold")) add_gold = (SecInt)json.GetInt("add_gold");
        return true;
    }
} // class..

/**
 * 구역 완료 보상 획득
 */
public class AreaClearRewardResponse {
    public List<ItemReward> items;

    public AreaClearRewardResponse() { }

    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;

        items = new List<ItemReward>();
        // Checks at most three numbered slots. Example: i = 0 gives item key item_01 and count key
        // item_01_cnt, and i = 2 gives item_03 and item_03_cnt. A slot whose item key is missing
        // is skipped, so the list holds zero to three rewards.
        for (int i = 0; i < 3; i++) {
            string key = string.Format("item_{0:00}", i + 1);
            if (json.ContainsKey(key)) {
                string key2 = string.Format("item_{0:00}_cnt", i + 1);
                items.Add(new ItemReward(json.GetString(key), json.GetInt(key2)));
            } // if..
        } // for..
        return true;
    } // FromJson..

    /// <summary>
    /// Pairs an item number with its count, which is stored as SecInt.
    /// </summary>
    public class ItemReward {
        public string item_no;
        public SecInt item_cnt = (SecInt)0;

        public ItemReward(string no, int cnt) {
            this.item_no = no;
            this.item_cnt = (SecInt)cnt;
        } // constructor..
    } // class..
} // class..

/**
 * 캐릭터 경험치 획득
 */
public class CharExpResponse {
    public string char_no;
    /// <summary>
    /// FromJson does not fill old_lv or old_exp. SetAreaEndRequest.OnSuccess sets them from the
    /// character before experience is added.
    /// </summary>
    public SecInt lv = (SecInt)0, add_exp = (SecInt)0, old_lv = (SecInt)0, old_exp = (SecInt)0;

    public CharExpResponse() { }

    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;

        this.char_no = json.GetString("char_no");
        this.lv = (SecInt)json.GetInt("lv");
        add_exp = (SecInt)json.GetInt("add_exp");
        return true;
    } // FromJson..
} // class..
/// <summary>
/// Reply to the end of an area run: end count, base reward, items, character experience and
/// optional boxes.
/// </summary>
[Version("v4")]
public class SetAreaEndResponse : ReefResponse
{
    public EndCountResponse endCount;
    public AreaBaseRewardResponse baseReward;
    public AreaClearRewardResponse clearReward;
    public List<CharExpResponse> listChar;
    public List<ItemResponse> listItem;
    public List<BoxResponse> boxes;

    public SetAreaEndResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        this.endCount = new EndCountResponse();
        // Only the first entry of area_info and of base_info is used, and an empty list in either
        // throws when indexed.
        endCount.FromJson((Dictionary<string, object>)json.GetList("area_info")[0]);

        this.baseReward = new AreaBaseRewardResponse();
        baseReward.FromJson((Dictionary<string, object>)json.GetList("base_info")[0]);

        this.clearReward = new AreaClearRewardResponse();

        this.listItem = new List<ItemResponse>();
        var item_info = json.GetList("item_info");
        foreach (object item in item_info) {
            ItemResponse res = new ItemResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.listItem.Add(res);
        }

        this.listChar = new List<CharExpResponse>();
        var character_info = json.GetList("character_info");
        foreach (object itr in character_info) {
            CharExpResponse res = new CharExpResponse();
            res.FromJson(itr as Dictionary<string, object>);
            this.listChar.Add(res);
        }

        // boxes stays null when box_info is absent, and OnSuccess treats that as zero boxes.
        if (json.ContainsKey("box_info")) {
            this.boxes = new List<BoxResponse>();
            var boxList = json.GetList("box_info");
            if (boxList.Count > 0) {
                var target = boxList[0] as Dictionary<string, object>;
                // Five BoxResponse objects are filled from the same first table, each built with
                // its slot index 0 to 4. Any entries after the first in box_info are ignored.
                for (int i = 0; i < 5; i++) {
                    BoxResponse response = new BoxResponse(i);
                    response.FromJson(target);
                    this.boxes.Add(response);
                } // for..
            } // if..
        }
    }
} // class..

[Version("v4")]
public class SetAreaEndRequest : LoaderRequest<SetAreaEndResponse>
{
    const string ver = "v4";
    const string target = "area/setAreaEnd.php";
    string unum;
    string udid;
    string wno;
    string fno;
    string ano;
    int pidx;
    int rno;

    /// <summary>
    /// r_num and p_idx carry the dungeon number and party index. The other arguments are sent under
    /// their own names, and every field is set before the request is dispatched at the end of the
    /// constructor.
    /// </summary>
    public SetAreaEndRequest(string unum, string wno, string fno, string ano, int rno, int pidx) : base(ver, target)
    {
        this.unum = unum;
        this.wno = wno;
        this.fno = fno;
        this.ano = ano;
        this.rno = rno;
        this.pidx = pidx;
        var url = target.SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                .AddParam("wno", this.wno)
                .AddParam("fno", this.fno)
                .AddParam("ano", this.ano)
                .AddParam("r_num", this.rno)        // 던전 번호
                .AddParam("p_idx", this.pidx);      // 파티 인덱스

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Updates state in order: area end count, gold, inventory items, character experience, boxes,
    /// and finally the new-core check on the granted items.
    /// </summary>
    protected override void OnSuccess() {
        base.OnSuccess();

        User user = Reef.user;

        // The area is looked up by the ano returned by the server, not by the one this request
        // sent.
        Area area = user.record.GetArea(response.endCount.ano);
        area.endCount = response.endCount.end_cnt;

        if (response.baseReward != null) {
            // Gold is assigned rather than added, so the reply's gold value becomes the new total.
            user.gold = (int)response.baseReward.gold;  // 골드 획득.
        } // if..

        int max = response.listItem.Count;
        for (int i = 0; i < max; ++i) {
            ItemResponse res = response.listItem[i];
            user.inventory.AddOrUpdateItem(res);
        }

        max = response.listChar.Count;
        for (int i = 0; i < max; ++i) {
            CharExpResponse res = response.listChar[i];
            Character c = user.characters[res.char_no];
            // The previous level and exp are captured before AddExp changes them and stored on
            // both the character and the response entry. Example: a level 5 character with 120 exp
            // that gains add_exp 80 records oldLevel 5 and oldExp 120, and then AddExp applies the
            // 80.
            c.oldLevel = res.old_lv = (SecInt)c.level;
            c.oldExp = res.old_exp = c.exp;
            c.AddExp(res.add_exp);
        } // for..

        // max is zero when boxes is null. The loop starts at slot 1, so with five boxes it updates
        // slots 1 to 4 and leaves slot 0 as it was.
        max = response.boxes != null ? response.boxes.Count : 0;
        if(max > 0) {
            for (int i = 1; i < max; i++) {
                // Emptiness is read before SetBox, so the check after it sees whether this update
                // filled the slot.
                bool was = user.boxes.GetBox(i).isEmpty;
                user.boxes.SetBox(response.boxes[i]);
                // A box in a slot that was empty dropped at this end.
                response.boxes[i].isNew = was && !user.boxes.GetBox(i).isEmpty;
            } // for..
        }

        // CheckNewCore receives the full list of items granted by this run.
        NewCharacterManager.CheckNewCore(response.listItem);
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setareaend", response.error);
        } // get..
    }
}
/// <summary>
/// Reply carrying refreshed area entries after mission counts are saved.
/// </summary>
[Version("v4")]
public class SetAreaMissionResponse : ReefResponse
{
    public List<AreaResponse> list;

    public SetAreaMissionResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;       // 실패시 리턴

        this.list = new List<AreaResponse>();
        var area_info = json.GetList("area_info");
        foreach (object item in area_info)
        {
            AreaResponse res = new AreaResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.list.Add(res);
        }
    }
}

public class SetAreaMissionRequest : LoaderRequest<SetAreaMissionResponse>
{
    const string ver = "v4";
    const string target = "quest/setMissionCnt.php";

    string unum;
    string udid;
    string wno;
    string fno;
    string ano;
    int mission_cnt_1;
    int mission_cnt_2;
    int mission_cnt_3;
    // constructor
    public SetAreaMissionRequest(string unum, string worldNo, string fieldNo, string areaNo, int mission_cnt_1, int mission_cnt_2, int mission_cnt_3) : base(ver, target)
    {
        this.unum = unum;
        this.wno = worldNo;
        this.fno = fieldNo;
        this.ano = areaNo;
        this.mission_cnt_1 = mission_cnt_1;
        this.mission_cnt_2 = mission_cnt_2;
        this.mission_cnt_3 = mission_cnt_3;

        // The three mission counters are sent as mission_cnt_1 to mission_cnt_3, along with the
        // world, field and area numbers.
        var url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("wno", wno)
            .AddParam("fno", fno)
            .AddParam("ano", ano)
            .AddParam("mission_cnt_1", mission_cnt_1)
            .AddParam("mission_cnt_2", mission_cnt_2)
            .AddParam("mission_cnt_3", mission_cnt_3);

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Reinitializes each returned area in the user record, keyed by its ano.
    /// </summary>
    protected override void OnSuccess() {
        base.OnSuccess();
        User user = Reef.user;

        for(int i = 0, max = this.response.list.Count; i < max; ++i) {
            AreaResponse area = this.response.list[i];
            user.record.InitArea(area.ano, area);
        }
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAreaMission", response.error);
        } // get..
    }
}

/// <summary>
/// Reply to a mission reward claim, carrying refreshed area entries and the granted items.
/// </summary>
[Version("v4")]
public class SetAreaMissionRewardResponse : ReefResponse
{
    public List<ItemResponse> ilist;
    public List<AreaResponse> alist;

    public SetAreaMissionRewardResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;       // 실패시 리턴

        this.alist = new List<AreaResponse>();
        var area_info = json.GetList("area_info");
        foreach (object item in area_info)
        {
            AreaResponse res = new AreaResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.alist.Add(res);
        }

        this.ilist = new List<ItemResponse>();
        var item_info = json.GetList("item_info");
        foreach (object item in item_info) {
            ItemResponse res = new ItemResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.ilist.Add(res);
        }
    }
}

public class SetAreaMissionRewardRequest : LoaderRequest<SetAreaMissionRewardResponse>
{
    const string ver = "v4";
    const string target = "quest/setMissionReward.php";

    string unum;
    string udid;
    string wno;
    string fno;
    string ano;

    public SetAreaMissionRewardRequest(string unum, string worldNo, string fieldNo, string areaNo) : base(ver, target)
    {
        this.unum = unum;
        this.wno = worldNo;
        this.fno = fieldNo;
        this.ano = areaNo;

        var url = target.SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                .AddParam("wno", wno)
                .AddParam("fno", fno)
                .AddParam("ano", ano);

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Area entries are reinitialized first, then items are added to the inventory, and then
    /// CheckNewCore scans those same items.
    /// </summary>
    protected override void OnSuccess() {
        base.OnSuccess();
        User user = Reef.user;

        int max = this.response.alist.Count;
        for(int i = 0; i < max; ++i) {
            AreaResponse area = this.response.alist[i];
            user.record.InitArea(area.ano, area);
        }

        max = this.response.ilist.Count;
        for (int i = 0; i < max; ++i) {
            ItemResponse item = this.response.ilist[i];
            user.inventory.AddOrUpdateItem(item);
        }

        NewCharacterManager.CheckNewCore(this.response.ilist);
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setAreaMissionReward", response.error);
        } // get..
    }
}

/// <summary>
/// Reply to an area status change, listing the affected areas.
/// </summary>
[Version("v4")]
public class SetAreaResponse : ReefResponse
{
    public List<AreaResponse> list;

    public SetAreaResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;       // 실패시 리턴

        this.list = new List<AreaResponse>();
        var area_info = json.GetList("area_info");
        foreach (object item in area_info)
        {
            AreaResponse res = new AreaResponse();
            res.FromJson(item as Dictionary<string, object>);
            this.list.Add(res);
        }
    }
}

[Version("v4")]
public class SetAreaRequest : LoaderRequest<SetAreaResponse>
{
    const string ver = "v4";
    const string target = "area/setAreaInfo.php";

    string unum;
    string udid;
    string wno;
    string fno;
    string ano;
    AreaStatus status;

    // constructor
    public SetAreaRequest(string unum, string wno, string fno, string ano, AreaStatus status) : base(ver, target)
    {
        this.unum = unum;
        this.wno = wno;
        this.fno = fno;
        this.ano = ano;
        this.status = status;

        // status is sent as the integer value of its enum.
        var url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("wno", this.wno)
            .AddParam("fno", this.fno)
            .AddParam("ano", this.ano)
            .AddParam("status", (int)this.status);

        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Writes only the status of each returned area, through SetArea, whereas the mission requests
    /// rebuild the whole area entry with InitArea.
    /// </summary>
    protected override void OnSuccess()
    {
        base.OnSuccess();
        User user = Reef.user;

        int max = this.response.list.Count;
        for(int i = 0; i < max; ++i) {
            AreaResponse area = this.response.list[i];
            user.record.SetArea(area.ano, area.status);
        }
    }

    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setarea", response.error);
        } // get..
    }
}

/**
 * 스테미나 정보
 */
public class ApUseResponse {
    /// <summary>
    /// SetAreaStartRequest.OnSuccess copies ap and ap_dtm into the user's ap and lastApUpdated.
    /// </summary>
    public int ap;
    public int ap_dtm;

    public ApUseResponse() { }

    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;
        this.ap = json.GetInt("ap");
        this.ap_dtm = json.GetInt("ap_dtm");
        return true;
    }
} // class..

/**
 * 셀 보상
 */
public class CellRewardResponse {
    public int cno;
    public bool areaReward = false;
    public string itemNo;
    public SecInt exp = (SecInt)0;
    public SecInt gold = (SecInt)0;
    public SecInt itemCnt = (SecInt)0;

    public CellRewardResponse() { }

    /// <summary>
    /// exp and gold are always read. For the item, the area item takes priority and the normal item
    /// is the fallback.
    /// </summary>
    public bool FromJson(Dictionary<string, object> json) {
        if (json == null) return false;

        this.cno = json.GetInt("cno");
        exp = (SecInt)json.GetInt("exp");
        gold = (SecInt)json.GetInt("gold");

        string val;
        val = json.GetString("area_item_no");
        // The string "0" marks no item. Example: area_item_no "0" with normal_item_no "12" gives
        // itemNo "12" with normal_item_cnt, and areaReward is set true for either kind. If both
        // are "0", itemNo stays null, itemCnt stays zero and areaReward stays false.
        if (val != "0") {
            this.areaReward = true;
            this.itemNo = val;
            this.itemCnt = (SecInt)json.GetInt("area_item_cnt");
        } else {
            val = json.GetString("normal_item_no");
            if (val != "0") {
                this.areaReward = true;
                this.itemNo = val;
                this.itemCnt = (SecInt)json.GetInt("normal_item_cnt");
            } // if..
        } // if..
        return true;
    } // FromJson..
} // class..

/**
 * 전투 시작 리스판스
 */
[Version("v4")]
public class SetAreaStartResponse : ReefResponse
{
    public int r_no; // r_num 던전 번호
    public ApUseResponse ap;
    public List<CellRewardResponse> list; // 셀 보상 획득 정보

    public SetAreaStartResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;       // 실패시 리턴

        // On success list is always non-null, and it is empty when cell_reward is absent.
        this.list = new List<CellRewardResponse>();
        if (json.ContainsKey("cell_reward")) {
            var cell_reward = json.GetList("cell_reward");
            foreach (object item in cell_reward) {
                CellRewardResponse res = new CellRewardResponse();
                res.FromJson(item as Dictionary<string, object>);
                this.list.Add(res);
            }
        }
        if (json.ContainsKey("base_info"))
        {
            // Only the first base_info entry is used. ap stays null when base_info is absent, and
            // OnSuccess checks for that before touching the user.
            var bi = (Dictionary<string, object>)json.GetList("base_info")[0];
            this.ap = new ApUseResponse();
            ap.FromJson(bi);
        }

        // r_no keeps 0 when area_info is absent.
        if (json.ContainsKey("area_info"))
        {
            // 구역정보 갱신
            var area_info = (Dictionary<string, object>)json.GetList("area_info")[0];
            this.r_no = area_info.GetInt("r_num");      // 던전 번호
        }
    }
}

/**
 * 전투 시작 Request
 */
[Version("v4")]
public class SetAreaStartRequest : LoaderRequest<SetAreaStartResponse>
{
    const string ver = "v4";
    const string target = "area/setAreaStart.php";

    string unum;
    string udid;
    string wno;
    string fno;
    string ano;
    int pidx;
    int qno;
    int cost;

    // constructor
    public SetAreaStartRequest(string unum, string wno, string fno, string ano, AreaManager am, int pidx, int cost, int qno) : base(ver, target)
    {
        this.unum = unum;
        this.wno = wno;
        this.fno = fno;
        this.ano = ano;
        this.pidx = pidx;
        this.qno = qno;
        this.cost = cost;
        // cost is sent under the key ap, next to quest_no, p_idx and the area identifiers.
        var url = target.SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("wno", this.wno)
            .AddParam("fno", this.fno)
            .AddParam("ano", this.ano)
            .AddParam("quest_no", this.qno)
            .AddParam("p_idx", this.pidx)
            .AddParam("ap", this.cost);
        // Cell 0 is skipped, and every other cell adds three parameters suffixed with its index.
        // Example: CellCount 4 adds cno_1 to cno_3, mon_cnt_1 to mon_cnt_3 and mon_lv_1 to
        // mon_lv_3, nine in all, with monCount and meanLv taken from GetBattle for each cell.
        for (int i = 1, len = am.area.CellCount; i < len; ++i) {
            BattleUnit bu = am.GetBattle(i);
            string ckey = string.Format("cno_{0}", i);
            string mckey = string.Format("mon_cnt_{0}", i);
            string mlkey = string.Format("mon_lv_{0}", i);
            url = url.AddParam(ckey, i)
                .AddParam(mckey, bu.monCount)
                .AddParam(mlkey, bu.meanLv);
        } // for..
        NetworkManager.GET(this, url, ver);
    }

    /// <summary>
    /// Writes the remaining action points and their update time only when the reply carried
    /// base_info.
    /// </summary>
    protected override void OnSuccess() {
        base.OnSuccess();
        
        User user = Reef.user;
        if (this.response.ap != null) {
            user.ap = this.response.ap.ap;
            user.lastApUpdated = this.response.ap.ap_dtm;
        }
    }

    /// <summary>
    /// Falls back to err_setareastart formatted with the server error code when the base class
    /// gives no message.
    /// </summary>
    public override string displayError
    {
        get {
            var o = base.displayError;
            if (!string.IsNullOrEmpty(o)) return o;
            return GameString.GetStringFormat("err_setareastart", response.error);
        } // get..
    }
}
