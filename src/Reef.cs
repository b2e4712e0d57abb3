/*
 * Gives static access to the game server API: a lazily created Reef component that survives scene
 * loads, the current User, the server name, and one builder method per server call. Each builder
 * only constructs and returns a request object. The caller sends it by yielding it in a coroutine
 * and then reading fields such as isError and response, as PostChecker does. Most builders stamp
 * the request with user.unum as it stands at build time, so the current user must be filled in
 * before they are called. Initialize hands ReefSettings.serverUri to NetworkManager.Init.
 */
using UnityEngine;
using System.Collections.Generic;

[Version("v4")]
public class Reef : MonoBehaviour
{
    /// <summary>
    /// Backing field for _this; Awake stores the component that is loaded or created here.
    /// </summary>
    private static Reef __this;

    public static string chat_url;
    /// <summary>
    /// The getter creates the component on first access if none has awoken yet. __CreateInstance
    /// relies on Awake having assigned __this before the getter returns it.
    /// </summary>
    static Reef _this
    {
        get
        {
            if (__this == null)
                __CreateInstance();
            return __this;
        }
        set { __this = value; }
    }

    /// <summary>
    /// AddComponent runs Awake at once on the new, active GameObject. Awake stores the component in
    /// __this and marks the object DontDestroyOnLoad. The name given to the constructor is replaced
    /// on the next line.
    /// </summary>
    static void __CreateInstance()
    {
        var obj = new GameObject("Reef");

        obj.name = "(dont destroy) reef";

        obj.AddComponent<Reef>();
    }

    /// <summary>
    /// Only passes ReefSettings.serverUri to NetworkManager.Init; it touches neither the Reef
    /// component nor the user.
    /// </summary>
    public static void Initialize()
    {
        Galrarel.Network.NetworkManager.Init(ReefSettings.serverUri);
    }

    /// <summary>
    /// 유저 정보, 처음 UNum을 보낼 수 없는 상황으로,
    /// "login"에 대한 요청을 하는 경우에는
    /// Account에 한해서 값을 설정하도록 합니다.
    /// </summary>
    static User m_user;

    /// <summary>
    /// Never returns null. The first read after startup or after CleanUser creates an empty User,
    /// so builders called then take their fields from that new object.
    /// </summary>
    public static User user
    {
        private set { m_user = value; }
        get
        {
            if (m_user == null)
                m_user = new User();
            return m_user;
        }
    }

    /// <summary>
    /// Drops the current User. The next read of user creates a new one, so nothing held by the old
    /// User carries over.
    /// </summary>
    public static void CleanUser()
    {
        user = null;
    }

    /// <summary>
    /// Readable anywhere, writable only through SetServerName.
    /// </summary>
    public static string serverName
    {
        get; private set;
    }

    /// <summary>
    /// 서버 이름 설정
    /// 접속 한 직후 설정
    /// </summary>
    public static void SetServerName(string name)
    {
        // Assigned before VersionDisplay.SetServerName runs, so that call can read the new value
        // through Reef.serverName.
        serverName = name;
        VersionDisplay.SetServerName();
    }

    /// <summary>
    /// Application.Quit has no effect while running in the Unity Editor.
    /// </summary>
    public static void Quit()
    {
        Application.Quit();
    }

    void Awake()
    {
        // A Reef placed in a scene also becomes the shared instance here, and any later Reef that
        // awakes replaces the reference.
        _this = this;

        // Keeps this object, and with it the shared instance, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // 서버 스테이터스
    [Version("v4")]
    public static GetServerStatusRequest GetServerStatus()
    {
        // Sends no user data at all, so it does not depend on the current User being filled in.
        return new GetServerStatusRequest();
    }

    // 유저 정보 받기
    [Version("v4")]
    public static GetUserRequest GetUser()
    {
        // Identifies the user by user.account rather than by unum.
        return new GetUserRequest(user.account);
    }

    // 유저 정보 입력
    [Version("v4")]
    public static AddUserRequest AddUser(string nname)
    {
        // The nname argument is written onto the account read from user, and that account goes to
        // the request; this is the only way the new name reaches it.
        Account account = user.account;
        account.nname = nname;
        return new AddUserRequest(account);
    }

    [Version("v4")]
    public static GetAccountRequest GetAccount(string id, string pw)
    {
        // id and pw go straight to the request; the current user is not read.
        return new GetAccountRequest(id, pw);
    }

    [Version("v4")]
    public static GetAccountGoogleRequest GetAccountGoogle(string id, string pw)         
    {
        // Same shape as GetAccount, with its own request type.
        return new GetAccountGoogleRequest(id, pw);
    }

    [Version("v4")]
    public static GetAccountGameCenterRequest GetAccountGameCenter(string id, string pw)
    {
        return new GetAccountGameCenterRequest(id, pw);
    }

    [Version("v4")]
    public static SetAccountRequest SetAccount(UserType utype)
    {
        // Combines user.unum with user.account.id, so both must already be set on the current
        // user.
        return new SetAccountRequest(user.unum, utype, user.account.id);
    }

    [Version("v4")]
    public static SetAccountResetRequest SetAccountReset()
    {
        return new SetAccountResetRequest(user.unum);
    }

    /// <summary>
    /// SetUserType and SetUserName each rebuild the whole user-info request from the current User,
    /// replacing one field with the argument while the other fields keep their current values. The
    /// icon is sent as user.uicon.ToString().
    /// </summary>
    public static SetUserInfoRequest SetUserType(UserType utype)
    {
        return new SetUserInfoRequest(user.unum, utype, user.nname, user.gname, user.uicon.ToString());
    }
    
    public static SetUserInfoRequest SetUserId(string uid)
    {
        return new SetUserInfoRequest(user.unum, user.utype, user.nname, user.gname, user.uicon.ToString());
    }
    
    public static SetUserInfoRequest SetUserName(string nname)
    {
        return new SetUserInfoRequest(user.unum, user.utype, nname, user.gname, user.uicon.ToString());
    }

    [Version("v4")]
    public static SetGNameRequest SetGroupName(string gname)
    {
        // Uses its own request type and sends only unum, utype and the new group name.
        return new SetGNameRequest(user.unum, user.utype, gname);
    }

    [Version("v4")]
    public static SetUserInfoRequest SetUserIcon(string uicon)
    {
        // Here the icon arrives as a string and is passed on unchanged, not through ToString() as
        // in the other user-info builders.
        return new SetUserInfoRequest(user.unum, user.utype, user.nname, user.gname, uicon);
    }

    [Version("v4")]
    public static SetPlayerExpRequest SetPlayerExp(PlayerExpType type)
    {
        return new SetPlayerExpRequest(user.unum, type);
    }

    [Version("v4")]
    public static DisUserRequest DisUser(DisconnectType type)
    {
        return new DisUserRequest(user.unum, type);
    }

    [Version("v4")]
    public static InitGameRequest InitGame()
    {
        return new InitGameRequest(user.unum);
    }

    [Version("v4")]
    public static SetGameInfoRequest SetStartStartBattle()
    {
        // SetStartStartBattle, SetEndStartBattle and GetCardStartBattle all build
        // SetGameInfoRequest. They differ only in the second argument (1, 2 or 3) and in the
        // third, which is "0" for the first two and char_no for the last.
        return new SetGameInfoRequest(user.unum, 1, "0");
    }

    [Version("v4")]
    public static SetGameInfoRequest SetEndStartBattle()
    {
        return new SetGameInfoRequest(user.unum, 2, "0");
    }

    [Version("v4")]
    public static SetGameInfoRequest GetCardStartBattle(string char_no)
    {
        return new SetGameInfoRequest(user.unum, 3, char_no);
    }

    [Version("v4")]
    public static GetLoginStampRequest GetLoginStamp()
    {
        // GetLoginStamp and SetLoginStamp both send only unum; they differ only in request type.
        return new GetLoginStampRequest(user.unum);
    }

    [Version("v4")]
    public static SetLoginStampRequest SetLoginStamp()
    {
        return new SetLoginStampRequest(user.unum);
    }

    [Version("v4")]
    public static SetEpicQuestRequest SetEpicQuest(int questOrder)
    {
        return new SetEpicQuestRequest(user.unum, questOrder);
    }

    [Version("v4")]
    public static SetRelayQuestRequest SetRelayQuest(int relayQuestOrder)
    {
        return new SetRelayQuestRequest(user.unum, relayQuestOrder);
    }

    [Version("v4")]
    public static SetAreaMissionRequest SetAreaMission(string worldNo, string fieldNo, 
        string areaNo, int mission_cnt_1, int mission_cnt_2, int mission_cnt_3)
    {
        // The three mission counts are passed in order, after the world, field and area numbers.
        return new SetAreaMissionRequest(user.unum, worldNo, fieldNo, areaNo, mission_cnt_1, mission_cnt_2, mission_cnt_3);
    }

    [Version("v4")]
    public static SetAreaMissionRewardRequest SetAreaMissionReward(string worldNo, string fieldNo, string areaNo)
    {
        return new SetAreaMissionRewardRequest(user.unum, worldNo, fieldNo, areaNo);   
    }

    [Version("v4")]
    public static GetAchieveInfoRequest GetAchieveInfo(int achieve_no, int type, int group)
    {
        return new GetAchieveInfoRequest(user.unum, achieve_no, type, group);   
    }

    [Version("v4")]
    public static SetAchieveInfoRequest SetAchieveInfo(int achieve_no, int type, int group, int goal, int add_type)
    {
        // goal and add_type are forwarded as given, with no range check here.
        return new SetAchieveInfoRequest(user.unum, achieve_no, type, group, goal, add_type);
    }

    [Version("v4")]
    public static SetAchieveRewardRequest SetAchieveReward(int achieve_no, int type)
    {
        return new SetAchieveRewardRequest(user.unum, achieve_no, type);   
    }

    [Version("v4")]
    public static GetCharInvenRequest GetCharacters()
    {
        return new GetCharInvenRequest(user.unum);
    }

    [Version("v4")]
    public static AddCharInfoRequest AddCharacter(string charNo, string itemNo)
    {
        // Sends both charNo and itemNo with the user's unum.
        return new AddCharInfoRequest(user.unum, charNo, itemNo);
    }

    [Version("v4")]
    public static GetItemInvenRequest GetInventory()
    {
        return new GetItemInvenRequest(user.unum);
    }

    [Version("v4")]
    public static GetIBattleItemRequest GetBattleItem()
    {
        return new GetIBattleItemRequest(user.unum);
    }

    [Version("v4")]
    public static SetIBattleItemRequest SetBattleItem()
    {
        // Sends the user's pocket as it stands when the request is built, together with unum.
        return new SetIBattleItemRequest(user.unum, user.pocket);
    }

    [Version("v4")]
    public static GetPartyRequest GetParties(PartyType type = PartyType.all)
    {
        // With no argument the request asks for PartyType.all.
        return new GetPartyRequest(user.unum, type);
    }

    [Version("v4")]
    public static GetWorldRequest GetWorldRecord()
    {
        return new GetWorldRequest(user.unum);
    }

    [Version("v4")]
    public static SetWorldRequest SetWorld(string wno, WorldStatus status = WorldStatus.Open)
    {
        // status defaults to WorldStatus.Open. SetField and SetArea follow the same pattern with
        // their own status enums.
        return new SetWorldRequest(user.unum, wno, status);
    }

    [Version("v4")]
    public static GetFieldRequest GetFieldRecord()
    {
        return new GetFieldRequest(user.unum);
    }

    [Version("v4")]
    public static SetFieldRequest SetField(string wno, string fno, FieldStatus status = FieldStatus.Open)
    {
        return new SetFieldRequest(user.unum, wno, fno, status);
    }

    [Version("v4")]
    public static GetAreaRequest GetAreaRecord()
    {
        return new GetAreaRequest(user.unum);
    }

    [Version("v4")]
    public static SetAreaRequest SetArea(string wnum, string fnum, string anum, AreaStatus status = AreaStatus.Open)
    {
        return new SetAreaRequest(user.unum, wnum, fnum, anum, status);
    }

    [Version("v4")]
    public static SetAreaStartRequest SetAreaStart(string wnum, string fnum, string anum, AreaManager am, int pidx, int cost, int qno)
    {
        // Passes the AreaManager object itself, not values read from it, along with the party
        // index, cost and quest number.
        return new SetAreaStartRequest(user.unum, wnum, fnum, anum, am, pidx, cost, qno);
    }

    [Version("v4")]
    public static SetAreaEndRequest SetAreaEnd(string wnum, string fnum, string anum, int rno, int pidx)
    {
        return new SetAreaEndRequest(user.unum, wnum, fnum, anum, rno, pidx);
    }
   
    [Version("v4")]
    public static SetItemSellRequest SetItemSell(Item item, int cnt)
    {
        // Takes ii_num and no from the item, plus the count to sell. The Item object itself is not
        // passed.
        return new SetItemSellRequest(user.unum, item.ii_num, item.no, cnt);
    }

    [Version("v4")]
    public static SetItemSellAllRequest SetItemSellAll(List<Item> items)
    {
        return new SetItemSellAllRequest(user.unum, items);
    }

    /// <summary>
    /// SetItemUsing has three overloads, all returning SetItemUsingRequest. Two take prepared
    /// lists, and the third takes a single Item, with all defaulting to false.
    /// </summary>
    [Version("v4")]
    public static SetItemUsingRequest SetItemUsing(List<ItemUseData> items)
    {
        return new SetItemUsingRequest(user.unum, items);
    }

    [Version("v4")]
    public static SetItemUsingRequest SetItemUsing(List<ItemUseDataForm> items)
    {
        return new SetItemUsingRequest(user.unum, items);
    }

    [Version("v4")]
    public static SetItemUsingRequest SetItemUsing(Item item, bool all = false)
    {
        return new SetItemUsingRequest(user.unum, item, all);
    }

    [Version("v4")]
    public static SetItemConsumeRequest SetItemConsume(ConsumeItem item, int cnt)
    {
        // SetItemConsume is overloaded for ConsumeItem and BoostItem. Both pass the item and count
        // to the same request type.
        return new SetItemConsumeRequest(user.unum, item, cnt);
    }

    [Version("v4")]
    public static SetItemConsumeRequest SetItemConsume(BoostItem item, int cnt)
    {
        return new SetItemConsumeRequest(user.unum, item, cnt);        
    }

    [Version("v4")]
    public static SetDisassembleCoreRequest SetDisassembleCore(Item item)
    {
        // Like SetItemSell, this sends only ii_num and no from the item.
        return new SetDisassembleCoreRequest(user.unum, item.ii_num, item.no);
    }

    [Version("v4")]
    public static SetPartyRequest SetParty(PartyType ptype, int pnum, int set
        , int leaderIdx, string slot_0, string slot_1, string slot_2, string slot_3, string slot_4, PartyStatus status)
    {
        // The five slot strings are passed in fixed positions 0 to 4, along with leaderIdx and
        // status.
        return new SetPartyRequest(user.unum, ptype, pnum, set, leaderIdx, slot_0, slot_1, slot_2, slot_3, slot_4, status);
    }

    [Version("v4")]
    public static GetRuneRequest GetRune()
    {
        return new GetRuneRequest(user.unum);
    }

    [Version("v4")]
    public static SetRunePutOnRequest SetRunePutOn(string char_no, string rune_no, int rune_idx)
    {
        return new SetRunePutOnRequest(user.unum, char_no, rune_no, rune_idx);
    }

    [Version("v4")]
    public static SetRuneTakeOffRequest SetRuneTakeOff(string char_no, int rune_idx)
    {
        return new SetRuneTakeOffRequest(user.unum, char_no, rune_idx);
    }

    [Version("v4")]
    public static SetRuneMakeRequest SetRuneMake(string make_no)
    {
        return new SetRuneMakeRequest(user.unum, make_no);
    }

    [Version("v4")]
    public static SetRuneEnchantRequest SetRuneEnchant(string base_no)
    {
        return new SetRuneEnchantRequest(user.unum, base_no);
    }

    [Version("v4")]
    public static SetRuneCrackRequest SetRuneCrack(string rune_no)
    {
        // The rune number is sent with a fixed third argument of 1.
        return new SetRuneCrackRequest(user.unum, rune_no, 1);
    }

    [Version("v4")]
    public static SetSkillupRequest SetSkillup(string char_no, int s_idx, int s_num)
    {
        return new SetSkillupRequest(user.unum, char_no, s_idx, s_num);   
    }

    [Version("v4")]
    public static SetGrowupRequest SetGrowup(string char_no, List<GrowMaterial> items)
    {
        return new SetGrowupRequest(user.unum, char_no, items);   
    }

    [Version("v4")]
    public static SetEnhanceupRequest SetEnhanceup(string char_no)
    {
        return new SetEnhanceupRequest(user.unum, char_no);   
    }

    [Version("v4")]
    public static SetRankupRequest SetRankup(string char_no)
    {
        return new SetRankupRequest(user.unum, char_no);   
    }

    [Version("v4")]
    public static GetShopListRequest GetShopList()
    {
        return new GetShopListRequest(user.unum);
    }

    [Version("v4")]
    public static GetShopItemListRequest GetShopItemList(int shopNo)
    {
        return new GetShopItemListRequest(user.unum, shopNo);
    }

    [Version("v4")]
    public static GetChargeItemListRequest GetChargeItemList(int shopNo)
    {
        return new GetChargeItemListRequest(user.unum, shopNo);   
    }
    public static GetStoreListRequest GetStoreList()
    {
        // Both GetStoreList overloads send OsType.Android as the OS type. The second one also
        // passes a shop number.
        var type = OsType.Android;
        return new GetStoreListRequest(user.unum, type);
    }
    public static GetStoreListRequest GetStoreList(string shopNo)
    {
        var type = OsType.Android;
        return new GetStoreListRequest(user.unum, type, shopNo);
    }

    public static GetStoreKeyRequest GetStoreKey(StoreItemResponse item)
    {
        // Reads type, shop_no and order from the StoreItemResponse instead of passing the object
        // on.
        return new GetStoreKeyRequest(user.unum, item.type, item.shop_no, item.order);
    }
    
    public static SetBuyStoreRequest SetBuyStore(string key, string data)
    {
        // key and data are forwarded unchanged with unum.
        return new SetBuyStoreRequest(user.unum, key, data);
    }

    [Version("v4")]
    public static SetBuyItemRequest SetBuyItem(ShopItem item, int count)
    {
        return new SetBuyItemRequest(user.unum, item, count);
    }

    [Version("v4")]
    public static SetBuyChargeItemRequest SetBuyChargeItem(int shopNo, string item_no, int count = 1)
    {
        // count defaults to 1 when omitted.
        return new SetBuyChargeItemRequest(user.unum, shopNo, item_no, count);
    }

    [Version("v4")]
    public static GetGShopInfoRequest GetGShopInfo()
    {
        return new GetGShopInfoRequest(user.unum);   
    }

    [Version("v4")]
    public static SetBuyGachaItemRequest SetBuyGItem(int gachaNo, int money_type)
    {
        return new SetBuyGachaItemRequest(user.unum, gachaNo, money_type);   
    }

    [Version("v4")]
    public static GetGachaCharRequest GetGachaCharacter(int gachaNo = -1)
    {
        // gachaNo defaults to -1 and reaches the request unchanged; GetGachaDesc uses the same
        // default.
        return new GetGachaCharRequest(user.unum, gachaNo);
    }

    [Version("v4")]
    public static GetGachaDescRequest GetGachaDesc(int gachaNo = -1)
    {
        return new GetGachaDescRequest(user.unum, gachaNo);   
    }

    [Version("v4")]
    public static GetSpecialShopListRequest GetSpecialShopList(int shopLv)
    {
        return new GetSpecialShopListRequest(user.unum, shopLv);
    }
     
    [Version("v4")]
    public static GetSpecialShopRequest GetSpecialShopInfo(int shopLv)
    {
        return new GetSpecialShopRequest(user.unum, shopLv);   
    }

    [Version("v4")]
    public static SetBuySpecialItemRequest SetBuySpecialItem(SpecialShopItem item)
    {
        return new SetBuySpecialItemRequest(user.unum, item);   
    }

    [Version("v4")]
    public static SpecialShopResetRequest ResetSpecialShop(int shopLv, MoneyType moneyType, int money)
    {
        // moneyType is passed as the enum here, while ResetExpeditionList casts it to int first.
        return new SpecialShopResetRequest(user.unum, shopLv, moneyType, money);
    }

    [Version("v4")]
    public static SetCraftItemRequest SetItemCraft(string no)
    {
        return new SetCraftItemRequest(user.unum, no);
    }

    [Version("v4")]
    public static SetPostInfoRequest SetPostInfo()
    {
        // PostChecker yields this request and, on success, reads response.post_list from it.
        return new SetPostInfoRequest(user.unum);
    }

    [Version("v4")]
    public static GetTowerInfoRequest GetTower()
    {
        return new GetTowerInfoRequest(user.unum);
    }

    [Version("v4")]
    public static SetTowerBattleStartRequest SetTowerBattleStart(int floor)
    {
        return new SetTowerBattleStartRequest(user.unum, floor);
    }

    [Version("v4")]
    public static SetTowerBattleEndRequest SetTowerBattleEnd(int floor, int b_num, BattleResultType result, int pidx)
    {
        return new SetTowerBattleEndRequest(user.unum, floor, b_num, result, pidx);            
    }

    [Version("v4")]
    public static GetEventInfoRequest GetEventInfo()
    {
        return new GetEventInfoRequest(user.unum);
    }

    [Version("v4")]
    public static GetWeekInfoRequest GetWeekInfo()
    {
        return new GetWeekInfoRequest(user.unum);
    }

    [Version("v4")]
    public static SetWeekInfoStartRequest SetWeekInfoStart(string dungeon)
    {
        return new SetWeekInfoStartRequest(user.unum, dungeon);
    }

    [Version("v4")]
    public static SetWeekInfoEndRequest SetWeekInfoEnd(int b_num, int status, int p_idx)
    {
        return new SetWeekInfoEndRequest(user.unum, b_num, status, p_idx);
    }

    [Version("v4")]
    public static GetSpecialInfoRequest GetSpecialInfo()
    {
        return new GetSpecialInfoRequest(user.unum);
    }

    [Version("v4")]
    public static SetSpecialInfoStartRequest SetSpecialInfoStart(string dno, string ano)
    {
        return new SetSpecialInfoStartRequest(user.unum, dno, ano);
    }

    [Version("v4")]
    public static SetSpecialInfoEndRequest SetSpecialInfoEnd(int b_num, int status)
    {
        return new SetSpecialInfoEndRequest(user.unum, b_num, status);
    }

    public static GetColosseumInfoRequest GetColosseumInfo()
    {
        return new GetColosseumInfoRequest(user.unum);   
    }

    public static GetColosseumRankRequest GetColosseumRank(int classNum, int sp)
    {
        return new GetColosseumRankRequest(user.unum, classNum, sp);   
    }

    public static SetColosseumNormalMatchingRequest SetColosseumMatching()
    {
        return new SetColosseumNormalMatchingRequest(user.unum);   
    }

    public static SetColosseumTitanMatchingRequest SetColosseumReMatching()
    {
        // Builds SetColosseumTitanMatchingRequest, a different type from the one
        // SetColosseumMatching builds.
        return new SetColosseumTitanMatchingRequest(user.unum);   
    }

    public static SetColosseumBattleStartRequest SetColosseumBattleStart(int classNum)
    {
        return new SetColosseumBattleStartRequest(user.unum, classNum);   
    }

    public static SetColosseumBattleEndRequest SetColosseumBattleEnd(BattleInfo info)
    {
        // The whole BattleInfo object is handed to the request.
        return new SetColosseumBattleEndRequest(user.unum, info);   
    }

    public static GetColosseumTargetUserInfoRequest GetOtherUserInfo(string target_unum)
    {
        // Takes a target unum as well as the caller's own; GetTargetUserInfo does the same with a
        // different request type.
        return new GetColosseumTargetUserInfoRequest(user.unum, target_unum);   
    }

    [Version("v4")]
    public static GetBoxInfoRequest GetBoxInfo()
    {
        return new GetBoxInfoRequest(user.unum);
    }

    [Version("v4")]
    public static SetOpenBoxStartRequest SetOpenBoxStart(int idx)
    {
        // The box start and end builders each send only unum and the box index, so the same idx
        // has to be passed to the matching end call.
        return new SetOpenBoxStartRequest(user.unum, idx);
    }

    [Version("v4")]
    public static SetOpenBoxEndRequest SetOpenBoxEnd(int idx)
    {
        return new SetOpenBoxEndRequest(user.unum, idx);        
    }

    [Version("v4")]
    public static SetTitanBoxStartRequest SetTitanBoxStart(int idx)
    {
        return new SetTitanBoxStartRequest(user.unum, idx);
    }

    [Version("v4")]
    public static SetTitanBoxEndRequest SetTitanBoxEnd(int idx)
    {
        return new SetTitanBoxEndRequest(user.unum, idx);
    }

    [Version("v4")]
    public static GetAbilityRequest GetAbility()
    {
        return new GetAbilityRequest(user.unum);
    }

    [Version("v4")]
    public static GetSoulPieceRequest GetSoulPiece()
    {
        return new GetSoulPieceRequest(user.unum);   
    }

    [Version("v4")]
    public static SetSoulPieceActivationRequest SetSoulPieceActivation(int group, string activation)
    {
        return new SetSoulPieceActivationRequest(user.unum, group, activation);        
    }

    [Version("v4")]
    public static SetAbilityLevelupRequest SetAbilityLevelup(int job, int idx)
    {
        return new SetAbilityLevelupRequest(user.unum, job, idx);
    }

    [Version("v4")]
    public static GetTrainingInfoRequest GetTrainingInfo()
    {
        return new GetTrainingInfoRequest(user.unum);   
    }

    [Version("v4")]
    public static SetTrainingStartRequest SetTrainingStart(string char_no, int idx)
    {
        return new SetTrainingStartRequest(user.unum, char_no, idx);   
    }

    [Version("v4")]
    public static SetTrainingEndRequest SetTrainingEnd(int idx)
    {
        return new SetTrainingEndRequest(user.unum, idx);   
    }

    [Version("v4")]
    public static SetTitanTrainingEndRequest SetTrainingTitanEnd(int idx)
    {
        return new SetTitanTrainingEndRequest(user.unum, idx);   
    }

    [Version("v4")]
    public static GetExpeditionInfoRequest GetExpeditionInfo()
    {
        return new GetExpeditionInfoRequest(user.unum);   
    }

    [Version("v4")]
    public static SetExpeditionStartRequest SetExpeditionStart(string mission_no, int expedition_no, Party party, int ap)
    {
        // The constructor receives expedition_no before mission_no, the reverse of this method's
        // parameter order, followed by the party and ap.
        return new SetExpeditionStartRequest(user.unum, expedition_no, mission_no, party, ap);   
    }

    [Version("v4")]
    public static SetExpeditionEndRequest SetExpeditionEnd(int expedition_no)
    {
        return new SetExpeditionEndRequest(user.unum, expedition_no);   
    }

    [Version("v4")]
    public static SetExpeditionCancelRequest SetExpeditionCancel(int expedition_no)
    {
        return new SetExpeditionCancelRequest(user.unum, expedition_no);   
    }

    [Version("v4")]
    public static SetResetExpeditionListRequest ResetExpeditionList(MoneyType moneyType, int value)
    {
        // MoneyType is cast to int before it reaches the request.
        return new SetResetExpeditionListRequest(user.unum, (int)moneyType, value);   
    }

    [Version("v4")]
    public static SetShortenExpeditionRequest SetUseItemTimeShortenExpedition(string i_num, int item_cnt, int p_idx)
    {
        return new SetShortenExpeditionRequest(user.unum, i_num, item_cnt, p_idx);   
    }

    [Version("v4")]
    public static GetTargetUserRequest GetTargetUserInfo(string target_unum)
    {
        return new GetTargetUserRequest(user.unum, target_unum);   
    }

    [Version("v4")]
    public static SetCharEpisodeRewardRequest SetCharEpisode(string char_no, int order)
    {
        return new SetCharEpisodeRewardRequest(user.unum, char_no, order);   
    }

    [Version("v4")]
    public static GetBoostRequest GetBoost()
    {
        return new GetBoostRequest(user.unum);   
    }

    [Version("v4")]
    public static SetBeginnerRequest SetBeginnerQuest()
    {
        return new SetBeginnerRequest(user.unum);   
    }

    [Version("v4")]
    public static GetNoticeInfoRequest GetNoticeInfo()
    {
        return new GetNoticeInfoRequest(user.unum);
    }

    [Version("v4")]
    public static GetChatMaxChannelRequest GetChatMaxChannel()
    {
        // Like GetServerStatus, this sends no user data.
        return new GetChatMaxChannelRequest();   
    }

    // 디버깅
    public static SecInt AP_SEC = 0;
    public static bool hardMode = false;
    
}
