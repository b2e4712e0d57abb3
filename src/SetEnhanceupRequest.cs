/*
 * Client request and response classes for game-server calls: character enhancement, epic quest and
 * start step, expedition start, cancel and end, field status, account name, character growth, item
 * sale and item use. Each request constructor builds its query string from its target path, with
 * SetParam for u_num and AddParam for the device id and the call's own arguments, then starts the
 * GET through NetworkManager straight away. On success, OnSuccess copies the parsed response into
 * the shared Reef.user state, such as characters, inventory, gold, parties and field records.
 * Response classes turn the JSON dictionary into typed lists in FromJson. Each displayError
 * returns the base error text when there is one, and otherwise formats a per-call string key with
 * the server's error.
 */
using Galrarel;
using System.Collections.Generic;
using UnityEngine;

[Version(ver)]
public class SetEnhanceupRequest : LoaderRequest<SetEnhanceupResponse>
{
  const string ver = "v4";
  const string target = "character/setCharEnhanceUp.php";

  string unum;
  string udid;
  string char_no;

  /// <summary>
  /// The request is sent as soon as the object is built, so the URL must be complete before the GET
  /// call at the end. The device id is read from SystemInfo here, not from a field.
  /// </summary>
  public SetEnhanceupRequest(string unum, string char_no) : base(ver, target)
  {
    this.unum = unum;
    this.char_no = char_no;

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("char_no", this.char_no);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// base.OnSuccess runs first so the base class finishes its own handling before user state is
  /// changed.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    int count = response.charList.Count;
    for (int i = 0; i < count; i++)
    {
      CharacterResponse cResponse = response.charList[i];

      // Characters are looked up by char_no in user.characters, so every entry in charList has to
      // name a character the user already holds.
      Character character   = user.characters[cResponse.char_no];
      // Enhance level, level, exp, rank and skill levels are overwritten with the server's values
      // rather than adjusted, so the client ends up matching the server exactly.
      character.enhance     = cResponse.enhance_lv;

      character.level     = cResponse.lv;
      // exp arrives as a plain number and is cast to SecInt before it is stored on the character.
      character.exp       = (SecInt)cResponse.exp;
      character.rank      = cResponse.rank;
      // The five skill slots, indexes 0 to 4, are copied one by one, so the character's skills
      // list needs at least five entries.
      character.skills[0].level = cResponse.skill_lv_0;
      character.skills[1].level = cResponse.skill_lv_1;
      character.skills[2].level = cResponse.skill_lv_2;
      character.skills[3].level = cResponse.skill_lv_3;
      character.skills[4].level = cResponse.skill_lv_4;
    }

    count = response.itemList.Count;
    for (int i = 0; i < count; i++)
    {
      ItemResponse ir = response.itemList[i];
      user.inventory.AddOrUpdateItem(ir);
    }

    // Gold is reduced by a delta rather than set. For example, 1000 gold with delGold 300 leaves
    // 700.
    user.gold -= response.delGold;
  }

  public override string displayError 
	{
		get 
		{
			string error = base.displayError;
			if (!string.IsNullOrEmpty(error))
				return error;

			// Reached only when the base class reported no error. It formats "err_enhanceup" with
			// the server's error text.
			return GameString.GetStringFormat("err_enhanceup", response.error);
		}
	}
}

/// <summary>
/// Sends the epic quest number to the same init/setGameInfo.php endpoint as SetGameInfoRequest and
/// reads back the same SetGameInfoResponse. Its OnSuccess applies the result in the same way,
/// except for the flag passed to CheckNewCore.
/// </summary>
public class SetEpicQuestRequest : LoaderRequest<SetGameInfoResponse>
{
  const string ver = "v4";
  const string target = "init/setGameInfo.php";

  string unum;
  string udid;
  int epic_quest_no;

  public SetEpicQuestRequest(string unum, int epic_quest_no) : base(ver, target)
  {
    this.unum = unum;
    this.epic_quest_no = epic_quest_no;

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    // The number is sent under "queset_q_no", which is the same key SetGameInfoResponse reads back
    // into epic_quest.
    url = url.AddParam("queset_q_no", this.epic_quest_no);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    // Start step, relay quest number and epic quest order are all overwritten from base_info, even
    // though only the epic quest was sent.
    user.start_step = response.start_step;
    user.relayQuestMgr.relay_quest_no = response.relay_quest;
    user.epic_quest_order = response.epic_quest;

    int count = response.ilist.Count;
    for (int i = 0; i < count; i++)
    {
      ItemResponse ir = response.ilist[i];
      user.inventory.AddOrUpdateItem(ir);
    }

    // Items are merged into the inventory before CheckNewCore is called, and the same item list is
    // passed in. This call passes true, while SetGameInfoRequest passes false.
    NewCharacterManager.CheckNewCore(response.ilist, true);
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_setGameInfo", response.error);
    }
  }
}

/// <summary>
/// Reply to an expedition cancel. It does not check result, and each of the three lists is always
/// created, empty when its key is missing, so OnSuccess can read Count without null checks.
/// </summary>
[Version("v4")]
public class SetExpeditionCancelResponse : ReefResponse
{
  public List<ExpeditionResponse> e_list;
  public List<CharacterResponse> c_list;
  public List<PartyResponse> p_list;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);

    e_list = new List<ExpeditionResponse>();
    if (json.ContainsKey("expedition_info"))
    {
      List<object> expedition_list = json.GetList("expedition_info");
      foreach (var obj in expedition_list)
      {
        var e_info = new ExpeditionResponse();
        // Each entry is cast with "as", so an entry that is not a dictionary reaches FromJson as
        // null.
        e_info.FromJson(obj as Dictionary<string, object>);
        e_list.Add(e_info);
      }
    }

    c_list = new List<CharacterResponse>();
    if (json.ContainsKey("character_info"))
    {
      List<object> c_info_list = json.GetList("character_info");
      foreach (var obj in c_info_list)
      {
        var c_info = new CharacterResponse();
        c_info.FromJson(obj as Dictionary<string, object>);
        c_list.Add(c_info);
      }
    }

    p_list = new List<PartyResponse>();
    if (json.ContainsKey("party_info"))
    {
      List<object> p_info_list = json.GetList("party_info");
      foreach (var obj in p_info_list)
      {
        var p_info = new PartyResponse();
        p_info.FromJson(obj as Dictionary<string, object>);
        p_list.Add(p_info);
      }
    }
  }
}

/// <summary>
/// Cancels a running expedition by number. OnSuccess then removes it locally, refreshes the
/// characters that took part, and rebuilds the expedition parties from the server's data.
/// </summary>
[Version(ver)]
public class SetExpeditionCancelRequest : LoaderRequest<SetExpeditionCancelResponse>
{
  const string ver = "v4";
  const string target = "expedition/setExpeditionCancel.php";

  string unum;
  string udid;
  int expedition_no;

  public SetExpeditionCancelRequest(string unum, int expedition_no) : base(ver, target)
  {
    this.unum = unum;
    this.expedition_no = expedition_no;

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("expedition_no", this.expedition_no);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// The order matters. The expedition is removed, then characters are updated, then parties are
  /// rebuilt, and the status refresh comes last so it sees the final party membership.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    // The whole e_list is passed in, and RemoveDoingExpedition decides which running expeditions
    // it matches.
    user.expedition.RemoveDoingExpedition(response.e_list);

    // 원정에 참여했던 캐릭터 업데이트
    int count = response.c_list.Count;
    for (int i = 0; i < count; i++)
    {
      CharacterResponse cResponse = response.c_list[i];
      user.AddorUpdateCharacter(cResponse, false);   // '캐릭터'로만 수정
    }

    // 원정하기전 파티로 돌아감
    count = response.p_list.Count;
    for (int i = 0; i < count; i++)
    {
      PartyResponse pr = response.p_list[i];

      // '파티'만 변경하여 원래 파티로 다시 돌림
      if (pr.type != 4)   // 원정파티가 아니면 하지 않음
        continue;
      // p_idx indexes user.expedition.parties directly, so it must be within that collection's
      // range.
      int p_idx = pr.p_idx;
      Party party = user.expedition.parties[p_idx];
      // Only the party at index 0 is marked as main. Every other index clears isMain.
      party.isMain = p_idx == 0;

      // All five slots, 0 to 4, are set from char_no_0 to char_no_4, replacing whatever each slot
      // held. Each number is looked up in user.characters first.
      Character ch = user.characters[pr.char_no_0];
      party.SetMember(0, ch);
      ch = user.characters[pr.char_no_1];
      party.SetMember(1, ch);
      ch = user.characters[pr.char_no_2];
      party.SetMember(2, ch);
      ch = user.characters[pr.char_no_3];
      party.SetMember(3, ch);
      ch = user.characters[pr.char_no_4];
      party.SetMember(4, ch);

      // Status is copied after the members are placed, so the party ends with the server's status.
      party.status = pr.status;
    }
    // Runs once after every party is rebuilt rather than inside the loop.
    user.expedition.UpdateCharacterStatusInExpedition();
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_setExpeditionCancel", response.error);
    }
  }
}

/// <summary>
/// Reply to an expedition end. It carries the same lists as the cancel reply plus i_list for reward
/// items. The result is not checked, and every list exists, possibly empty.
/// </summary>
[Version("v4")]
public class SetExpeditionEndResponse : ReefResponse
{
  public List<ExpeditionResponse> e_list;
  public List<ItemResponse> i_list;
  public List<CharacterResponse> c_list;
  public List<PartyResponse> p_list;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);

    e_list = new List<ExpeditionResponse>();
    if (json.ContainsKey("expedition_info"))
    {
      List<object> expedition_list = json.GetList("expedition_info");
      foreach (var obj in expedition_list)
      {
        var e_info = new ExpeditionResponse();
        e_info.FromJson(obj as Dictionary<string, object>);
        e_list.Add(e_info);
      }
    }

    i_list = new List<ItemResponse>();
    if (json.ContainsKey("item_info"))
    {
      List<object> item_list = json.GetList("item_info");
      foreach (var obj in item_list)
      {
        var i_info = new ItemResponse();
        i_info.FromJson(obj as Dictionary<string, object>);
        i_list.Add(i_info);
      }
    }

    c_list = new List<CharacterResponse>();
    if (json.ContainsKey("character_info"))
    {
      List<object> c_info_list = json.GetList("character_info");
      foreach (var obj in c_info_list)
      {
        var c_info = new CharacterResponse();
        c_info.FromJson(obj as Dictionary<string, object>);
        c_list.Add(c_info);
      }
    }

    p_list = new List<PartyResponse>();
    if (json.ContainsKey("party_info"))
    {
      List<object> p_info_list = json.GetList("party_info");
      foreach (var obj in p_info_list)
      {
        var p_info = new PartyResponse();
        p_info.FromJson(obj as Dictionary<string, object>);
        p_list.Add(p_info);
      }
    }
  }
}

/// <summary>
/// 원정완료. 
/// param : u_num, udid, expedition_no
/// </summary>
[Version(ver)]
public class SetExpeditionEndRequest : LoaderRequest<SetExpeditionEndResponse>
{
  const string ver = "v4";
  const string target = "expedition/setExpeditionEnd.php";

  string unum;
  string udid;
  int expedition_no;

  /// <summary>
  /// Like the cancel request, the expedition number is the only argument besides the account and
  /// device.
  /// </summary>
  public SetExpeditionEndRequest(string unum, int expedition_no) : base(ver, target)
  {
    this.unum = unum;
    this.expedition_no = expedition_no;

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("expedition_no", this.expedition_no);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// Follows the cancel flow, with one extra step: reward items are merged before characters and
  /// parties are restored, and the status refresh again comes last.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    user.expedition.RemoveDoingExpedition(response.e_list);

    int count;

    // 원정보상 아이템 업데이트
    count = response.i_list.Count;
    for (int i = 0; i < count; i++)
    {
      ItemResponse ir = response.i_list[i];
      // AddOrUpdateItem is used so rewards can both create new inventory entries and change
      // existing ones.
      user.inventory.AddOrUpdateItem(ir);
    }

    // 원정에 참여했던 캐릭터 업데이트
    count = response.c_list.Count;
    for (int i = 0; i < count; i++)
    {
      CharacterResponse cResponse = response.c_list[i];
      user.AddorUpdateCharacter(cResponse, false);   // '캐릭터'로만 수정
    }

    // 원정하기전 파티로 돌아감
    count = response.p_list.Count;
    for (int i = 0; i < count; i++)
    {
      PartyResponse pr = response.p_list[i];

      // '파티'만 변경하여 원래 파티로 다시 돌림
      if (pr.type != 4)   // 원정파티가 아니면 하지 않음
        continue;
      int p_idx = pr.p_idx;
      // Same party rebuild as the cancel path. The server's p_idx selects the local party
      // directly, and index 0 is marked main.
      Party party = user.expedition.parties[p_idx];
      party.isMain = p_idx == 0;

      Character ch = user.characters[pr.char_no_0];
      party.SetMember(0, ch);
      ch = user.characters[pr.char_no_1];
      party.SetMember(1, ch);
      ch = user.characters[pr.char_no_2];
      party.SetMember(2, ch);
      ch = user.characters[pr.char_no_3];
      party.SetMember(3, ch);
      ch = user.characters[pr.char_no_4];
      party.SetMember(4, ch);

      party.status = pr.status;
    }
    user.expedition.UpdateCharacterStatusInExpedition();
  }

  public override string displayError 
	{
		get 
		{
			string error = base.displayError;
			if (!string.IsNullOrEmpty(error))
				return error;

			return GameString.GetStringFormat("err_setExpeditionEnd", response.error);
		}
	}
}

/// <summary>
/// Reply to an expedition start. br is always created, even without base_info, so OnSuccess can
/// read br.ap safely. In that case br keeps whatever defaults BaseResponse has.
/// </summary>
[Version("v4")]
public class SetExpeditionStartResponse : ReefResponse
{
  public BaseResponse      br;
  public List<ExpeditionResponse> e_list;
  public List<PartyResponse> p_list;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);

    e_list = new List<ExpeditionResponse>();
    if (json.ContainsKey("expedition_info"))
    {
      List<object> character_list = json.GetList("expedition_info");
      foreach (var obj in character_list)
      {
        var c_info = new ExpeditionResponse();
        c_info.FromJson(obj as Dictionary<string, object>);
        e_list.Add(c_info);
      }
    }

    p_list = new List<PartyResponse>();
    if (json.ContainsKey("party_info"))
    {
      List<object> party_list = json.GetList("party_info");
      foreach (var obj in party_list)
      {
        var p_info = new PartyResponse();
        p_info.FromJson(obj as Dictionary<string, object>);
        p_list.Add(p_info);
      }
    }

    br = new BaseResponse();
    if (json.ContainsKey("base_info"))
    {
      var base_info = json.GetTable("base_info");
      br.FromJson(base_info);
    }
  }
}

/// <summary>
/// 원정시작. 
/// param : u_num, udid, ...
/// </summary>
[Version(ver)]
public class SetExpeditionStartRequest : LoaderRequest<SetExpeditionStartResponse>
{
  const string ver = "v4";
  const string target = "expedition/setExpeditionStart.php";

  string unum;
  string udid;
  int expedition_no;
  string mission_no;
  string char_no_0;
  string char_no_1;
  string char_no_2;
  string char_no_3;

  /// <summary>
  /// Sends four party slots, 0 to 3, as character numbers taken from the Party passed in, along
  /// with the mission, the expedition number and the ap amount.
  /// </summary>
  public SetExpeditionStartRequest(string unum, int expedition_no, string mission_no, Party party, int ap) : base(ver, target)
  {
    this.unum = unum;
    this.expedition_no = expedition_no;
    this.mission_no = mission_no;

    // party
    char_no_0 = (party[0] != null) ? party[0].data.no : "0";
    char_no_1 = (party[1] != null) ? party[1].data.no : "0";
    char_no_2 = (party[2] != null) ? party[2].data.no : "0";
    char_no_3 = (party[3] != null) ? party[3].data.no : "0";

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    // mission_no is sent as a string, while expedition_no and ap go through the numeric AddParam
    // overload.
    url = url.AddParam("mission_no", this.mission_no);
    url = url.AddParam("expedition_no", this.expedition_no);
    url = url.AddParam("char_no_0", char_no_0);
    url = url.AddParam("char_no_1", char_no_1);
    url = url.AddParam("char_no_2", char_no_2);
    url = url.AddParam("char_no_3", char_no_3);
    url = url.AddParam("ap", ap);   // 행동력

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// Expedition parties are rebuilt from the reply first, then ap is updated, then character
  /// statuses are refreshed, and the list of running expeditions is refreshed last.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    int count = response.p_list.Count;
    for (int i = 0; i < count; i++)
    {
      PartyResponse pr = response.p_list[i];

      // Entries of any other type are skipped, so parties outside the expedition set are not
      // touched here.
      if (pr.type != 4)
        continue;

      // 원정 탐색 파티번호에 '원정 탐색 파티' 대입
      int p_idx = pr.p_idx;
      Party party = user.expedition.parties[p_idx];
      party.isMain = p_idx == 0;

      Character ch = user.characters[pr.char_no_0];
      party.SetMember(0, ch);
      ch = user.characters[pr.char_no_1];
      party.SetMember(1, ch);
      ch = user.characters[pr.char_no_2];
      party.SetMember(2, ch);
      ch = user.characters[pr.char_no_3];
      party.SetMember(3, ch);
      ch = user.characters[pr.char_no_4];
      party.SetMember(4, ch);

      party.status = pr.status;
    }
    // ap is overwritten with the server's value after the start, not reduced locally by the amount
    // that was sent.
    user.ap = response.br.ap;   // 행동력
    user.expedition.UpdateCharacterStatusInExpedition();
    // Runs after the status refresh and receives the server's full expedition list.
    user.expedition.UpdateDoingExpeditions(response.e_list);
  }

  public override string displayError 
	{
		get 
		{
			string error = base.displayError;
			if (!string.IsNullOrEmpty(error))
				return error;

			return GameString.GetStringFormat("err_setExpeditionStart", response.error);
		}
	}
}
/// <summary>
/// Reply to a field status change. When result is false it returns before list is created, so list
/// stays null. field_info is read without a ContainsKey check.
/// </summary>
[Version("v4")]
public class SetFieldResponse : ReefResponse
{
  public List<FieldResponse>  list;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);
    if (!result)
      return;

    list = new List<FieldResponse>();
    List<object> fList = json.GetList("field_info");
    foreach (object obj in fList)
    {
      var f = new FieldResponse();
      f.FromJson(obj as Dictionary<string, object>);
      list.Add(f);
    }
  }
}

/// <summary>
/// 관문 상태 업데이트
/// param : u_num, udid, wno, fno, status
/// </summary>
[Version(ver)]
public class SetFieldRequest : LoaderRequest<SetFieldResponse>
{
  const string ver = "v4";
  const string target = "field/setFieldInfo.php";

  string unum;
  string udid;
  string wno;       // 월드 번호
  string fno;       // 필드(관문, 풍차) 번호
  FieldStatus status; // 상태

  /// <summary>
  /// Sets one field's status in one world. The enum is sent as its integer value, for example a
  /// FieldStatus with value 2 becomes status=2.
  /// </summary>
  public SetFieldRequest(string unum, string wno, string fno, FieldStatus status) : base(ver, target)
  {
    this.unum = unum;
    this.wno = wno;
    this.fno = fno;
    this.status = status;

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("wno", this.wno);
    url = url.AddParam("fno", this.fno);
    url = url.AddParam("status", (int)this.status);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// The server may return several fields, and each one is written to user.record by fno and
  /// status, not only the field that was sent.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;
    int count = response.list.Count;
    for (int i = 0; i < count; i++)
    {
      FieldResponse field = response.list[i];
      user.record.SetField(field.fno, field.status);
    }
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_setfield", response.error);
    }
  }
}

/// <summary>
/// Shared reply for SetGameInfoRequest and SetEpicQuestRequest. It returns early when result is
/// false, leaving ilist null. base_info is read without a ContainsKey check, and ilist is empty
/// when item_info is missing.
/// </summary>
[Version("v4")]
public class SetGameInfoResponse : ReefResponse
{
  public int  start_step;
  public int  relay_quest;
  public int  epic_quest;
  public List<ItemResponse> ilist;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);

    if (!result)
      return;

    var base_info = json.GetTable("base_info");

    start_step      = base_info.GetInt("start_step", true);
    relay_quest     = base_info.GetInt("relay_q_no", true);
    // The epic quest value is read from the key "queset_q_no", which is the same key
    // SetEpicQuestRequest sends.
    epic_quest      = base_info.GetInt("queset_q_no", true);

    ilist = new List<ItemResponse>();
    if (json.ContainsKey("item_info"))
    {
      List<object> item_list = json.GetList("item_info");
      foreach (var obj in item_list)
      {
        var i_info = new ItemResponse();
        i_info.FromJson(obj as Dictionary<string, object>);
        ilist.Add(i_info);
      }
    }
  }
}

/// <summary>
/// Sends a new start step and a character number, then applies the returned quest progress and
/// items.
/// </summary>
public class SetGameInfoRequest : LoaderRequest<SetGameInfoResponse>
{
  const string ver = "v4";
  const string target = "init/setGameInfo.php";

  string unum;
  string udid;
  int  step;
  string char_no;
  
  public SetGameInfoRequest(string unum, int step, string char_no) : base(ver, target)
  {
    this.unum = unum;
    this.step = step;
    this.char_no = char_no;

    // URL
    string url = target.SetParam("u_num", this.unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    // The step goes out under "start_step", the same name the reply uses in base_info.
    url = url.AddParam("start_step", this.step);
    url = url.AddParam("char_no", this.char_no);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    // Quest progress is overwritten from the reply. The items returned are merged before
    // CheckNewCore sees them.
    user.start_step = response.start_step;
    user.relayQuestMgr.relay_quest_no = response.relay_quest;
    user.epic_quest_order = response.epic_quest;

    int count = response.ilist.Count;
    for (int i = 0; i < count; i++)
    {
      ItemResponse ir = response.ilist[i];
      user.inventory.AddOrUpdateItem(ir);
    }

    // Here the flag passed to CheckNewCore is false, while SetEpicQuestRequest passes true for the
    // same item list.
    NewCharacterManager.CheckNewCore(response.ilist, false);
  }

  public override string displayError 
	{
		get 
		{
			string error = base.displayError;
			if (!string.IsNullOrEmpty(error))
				return error;

			return GameString.GetStringFormat("err_setGameInfo", response.error);
		}
	}
}

/// <summary>
/// 게임 유저 정보 변경
/// param : u_num, udid, u_type, g_nm
/// </summary>
[Version(ver)]
public class SetGNameRequest : LoaderRequest<UserResponse>
{
  const string ver = "v4";
  const string target = "login_new/setUserInfo.php";

  /// <summary>
  /// u_type is sent as the enum's name string via ToString(), not its number, unlike
  /// SetFieldRequest, which casts its enum to int.
  /// </summary>
  public SetGNameRequest(string unum, UserType u_type, string gname) : base(ver, target)
  {
    // URL
    string url = target.SetParam("u_num", unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("u_type", u_type.ToString());
    url = url.AddParam("g_nm", gname);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// Copies type, icon, both names and status from the UserResponse into user.account, so all five
  /// values follow the server, not only the name that was sent.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    user.account.utype = response.utype;
    user.account.uicon = response.uicon;
    user.account.nname = response.nname;
    user.account.gname = response.gname;
    user.account.ustatus = response.ustatus;
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_setuser", response.error);
    }
  }
}

/// <summary>
/// Reply to a character growth. It returns before creating list when result is false.
/// character_info is read without a ContainsKey check.
/// </summary>
[Version("v4")]
public class SetGrowupResponse : ReefResponse
{
  public List<CharacterResponse>  list;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);
    if (!result)
      return;

    list = new List<CharacterResponse>();
    List<object> cList = json.GetList("character_info");
    foreach (object obj in cList)
    {
      var c = new CharacterResponse();
      c.FromJson(obj as Dictionary<string, object>);
      list.Add(c);
    }
  }
}

/// <summary>
/// 캐릭터 육성.
/// param : u_num, udid, char_no, count, 
/// for (0~9) { i_num_n, item_cnt_n } }
/// </summary>
[Version(ver)]
public class SetGrowupRequest : LoaderRequest<SetGrowupResponse>
{
  const string ver = "v4";
  const string target = "character/setCharLevelUp.php";

  string  char_no;
  /// <summary>
  /// Holds exactly the materials that were sent, and OnSuccess reuses it to deduct them from the
  /// inventory.
  /// </summary>
  List<GrowMaterial>  list = new List<GrowMaterial>();

  /// <summary>
  /// Material entries are numbered by their position in the filtered list, not in the input. For
  /// example, 12 input items with a maximum of 10 and item 3 null: items 0 to 9 are checked, 9 are
  /// kept, and keys i_num_0 to i_num_8 are sent with count=9.
  /// </summary>
  public SetGrowupRequest(string unum, string char_no, List<GrowMaterial> items) : base(ver, target)
  {
    // Mathf.Min caps how many input entries are even looked at. Nulls within that range are
    // dropped, so the number sent can be lower than the maximum.
    int maxCnt = Mathf.Min(items.Count, ReefDefine.maxGrowMaterial);
    for (int i = 0; i < maxCnt; i++)
    {
      if (items[i] != null)
        list.Add(items[i]);
    }

    // URL
    string url = target.SetParam("u_num", unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("char_no", char_no);
    // count is taken after filtering, so it always matches the number of i_num and item_cnt pairs
    // that follow.
    url = url.AddParam("count", list.Count);
    for (int i = 0; i < list.Count; i++)
    {
      string keyNum = string.Format("i_num_{0}", i);
      string keyCnt = string.Format("item_cnt_{0}", i);
      url = url.AddParam(keyNum, list[i].item.ii_num);
      url = url.AddParam(keyCnt, list[i].count);
    }

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// Material counts are taken out of the inventory locally from the sent list rather than from the
  /// reply. The experience gain is then applied per returned character.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    int count = list.Count;
    for (int i = 0; i < count; i++)
    {
      GrowItem item = list[i].item;
      // SubItem is called with the same ii_num and count that went into the URL.
      user.inventory.SubItem(item.ii_num, list[i].count);
    }

    count = response.list.Count;
    for (int i = 0; i < count; i++)
    {
      var cInfo = response.list[i];
      // The character is found with FindCharacter, and a_exp is added through AddExp instead of
      // overwriting exp, unlike the enhancement path.
      Character character = Reef.user.characters.FindCharacter(cInfo.char_no);
      character.AddExp(cInfo.a_exp);
    }
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_setgrowup", response.error);
    }
  }
}

/// <summary>
/// Reply to an item sale. list stays null when result is false. addGold stays 0 unless base_info is
/// present and non-null.
/// </summary>
[Version("v4")]
public class SetItemSellResponse : ReefResponse
{
  public List<ItemResponse>  list;
  public int addGold;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);
    if (!result)
      return;

    list = new List<ItemResponse>();
    List<object> itemList = json.GetList("item_info");
    foreach (object obj in itemList)
    {
      var i = new ItemResponse();
      i.FromJson(obj as Dictionary<string, object>);
      list.Add(i);
    }

    if (json.ContainsKey("base_info"))
    {
      var bInfo = json.GetTable("base_info");
      if (bInfo != null)
      {
        // _add_gold is cast to string and parsed with int.Parse, so a value that is not a string
        // causes an InvalidCastException and non-numeric text causes a FormatException.
        addGold = int.Parse((string)bInfo["_add_gold"]);
      }
    }
  }
}


/// <summary>
/// 아이템 판매.
/// param : u_num, udid, i_num_0, item_no_0, item_cnt_0
/// </summary>
[Version(ver)]
public class SetItemSellRequest : LoaderRequest<SetItemSellResponse>
{
  const string ver = "v4";
  const string target = "item/delItemInfo.php";

  string  ii_num;
  string  item_no;
  int     i_cnt;

  /// <summary>
  /// Sells a single item entry, always under suffix _0, using the item's number, its item_no and a
  /// count.
  /// </summary>
  public SetItemSellRequest(string unum, string num, string item_no, int cnt) : base(ver, target)
  {
    this.ii_num = num;
    this.item_no = item_no;
    this.i_cnt = cnt;

    // URL
    string url = target.SetParam("u_num", unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("i_num_0", this.ii_num);
    url = url.AddParam("item_no_0", this.item_no);
    url = url.AddParam("item_cnt_0", this.i_cnt);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    // 아이템 삭제 처리
    int count = response.list.Count;
    for (int i = 0; i < count; i++)
    {
      ItemResponse ii = response.list[i];
      user.inventory.AddOrUpdateItem(ii);
    }
    user.gold += response.addGold;
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_sellitem", response.error);
    }
  }
}

/// <summary>
/// Reply to item use. br is always created, so updateBase records whether base_info was actually
/// present. boosts stays null when boost_info is missing.
/// </summary>
[Version("v4")]
public class SetItemConsumeResponse : ReefResponse
{
  public BaseResponse      br;
  public bool updateBase;
  public List<ItemResponse> ilist;
  public List<BoostResponse> boosts;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);
    if (!result)
      return;

    ilist = new List<ItemResponse>();
    if (json.ContainsKey("item_info"))
    {
      List<object> item_list = json.GetList("item_info");
      foreach (var obj in item_list)
      {
        var i_info = new ItemResponse();
        i_info.FromJson(obj as Dictionary<string, object>);
        ilist.Add(i_info);
      }
    }

    br = new BaseResponse();
    if (json.ContainsKey("base_info"))
    {
      updateBase = true;
      var base_info = json.GetTable("base_info");
      br.FromJson(base_info);
    }

    if (json.ContainsKey("boost_info"))
    {
      boosts = new List<BoostResponse>();
      var bResponses = json.GetList("boost_info");
      for (int i = 0; i < bResponses.Count; ++i)
      {
        var bInfo = new BoostResponse();
        bInfo.FromJson(bResponses[i] as Dictionary<string, object>);
        boosts.Add(bInfo);
      }
    }
  }
}

/// <summary>
/// 아이템 사용.
/// param : u_num, udid, count, i_num_0, item_cnt_0
/// </summary>
[Version(ver)]
public class SetItemConsumeRequest : LoaderRequest<SetItemConsumeResponse>
{
  const string ver = "v4";
  const string target = "item/setUsingItem.php";

  /// <summary>
  /// The two constructors build the same URL and differ only in the item type they accept. count=1
  /// means one i_num and item_cnt pair follows.
  /// </summary>
  public SetItemConsumeRequest(string unum, ConsumeItem item, int cnt) : base(ver, target)
  {
    // URL
    string url = target.SetParam("u_num", unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("count", 1);
    url = url.AddParam("i_num_0", item.ii_num);
    url = url.AddParam("item_cnt_0", cnt);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  public SetItemConsumeRequest(string unum, BoostItem item, int cnt) : base(ver, target)
  {
    // URL
    string url = target.SetParam("u_num", unum);
    url = url.AddParam("udid", UnityEngine.SystemInfo.deviceUniqueIdentifier);
    url = url.AddParam("count", 1);
    url = url.AddParam("i_num_0", item.ii_num);
    url = url.AddParam("item_cnt_0", cnt);

    Galrarel.Network.NetworkManager.GET(this, url, ver);
  }

  /// <summary>
  /// Base stats are applied only when the reply had base_info. Otherwise an empty BaseResponse
  /// would wipe level, exp, ap, gold and tp.
  /// </summary>
  protected override void OnSuccess()
  {
    base.OnSuccess();

    User user = Reef.user;

    if (response.updateBase)
    {
      user.level = response.br.level;
      user.exp   = response.br.exp;
      user.ap    = response.br.ap;
      user.gold  = response.br.gold;
      // tp is stored as the sum of two reply values, for example eTp 5 and rTp 3 give tp 8.
      user.tp    = response.br.eTp + response.br.rTp;
      user.lastApUpdated = response.br.lastApUpdated;
    }
    // 소비
    int count = response.ilist.Count;
    for (int i = 0; i < count; i++)
    {
      ItemResponse ir = response.ilist[i];
      // UpdateItem is used here, while the other calls in this file merge with AddOrUpdateItem.
      user.inventory.UpdateItem(ir);
    }
    // boosts is null when the reply had no boost_info, so the check skips boost handling in that
    // case.
    if (response.boosts != null)
    {
      foreach (var res in response.boosts)
      {
        Reef.user.SetBoost(res);
      }
    }
  }

  public override string displayError
  {
    get
    {
      string error = base.displayError;
      if (!string.IsNullOrEmpty(error))
        return error;

      return GameString.GetStringFormat("err_consumeitem", response.error);
    }
  }
}
/// <summary>
/// Reply for selling items in bulk. It is parsed the same way as SetItemSellResponse: list stays
/// null when result is false, and addGold comes from base_info's _add_gold through int.Parse.
/// </summary>
[Version("v4")]
public class SetItemSellAllResponse : ReefResponse
{
  public List<ItemResponse>  list;
  public int addGold;

  protected override void FromJson(Dictionary<string, object> json)
  {
    base.FromJson(json);
    if (!result)
      return;

    list = new List<ItemResponse>();
    List<object> itemList = json.GetList("item_info");
    foreach (object obj in itemList)
    {
      var i = new ItemResponse();
      i.FromJson(obj as Dictionary<string, object>);
      list.Add(i);
    }

    if (json.ContainsKey("base_info"))
    {
      var bInfo = json.GetTable("base_info");
      if (bInfo != null)
      {
        addGold = int.Parse((string)bInfo["_add_gold"]);
      }
    }
  }
}
