/// <summary>
/// The logged-in player as the client knows it. Identity fields come from the account; the
/// counters are written by the request handlers from each reply.
/// </summary>
public class User
{
    Account m_account;

    /// <summary>
    /// Starts as the account saved on this device, or a blank one for a first launch.
    /// </summary>
    public Account account
    {
        get
        {
            if (m_account == null)
                m_account = Account.Read() ?? new Account();
            return m_account;
        }
        set { m_account = value; }
    }

    public string unum { get { return account.unum; } }
    public UserType utype { get { return account.utype; } }
    public string nname { get { return account.nname; } }
    public string gname { get { return account.gname; } }
    public int uicon { get { return account.uicon; } }

    int m_level;

    /// <summary>
    /// Each write decides levelup: true only when it raised a level that was already known, so
    /// the first load after login does not count as a level-up.
    /// </summary>
    public int level
    {
        get { return m_level; }
        set
        {
            levelup = m_level > 0 && value > m_level;
            m_level = value;
        }
    }

    public bool levelup { get; private set; }

    public int exp;
    public int ap;
    public int lastApUpdated;
    public int gold;
    public int tp;

    public int start_step;
    public int epic_quest_order;
    public int loginStampDay;
    public int lastSpecialShopReset;
    public int specialResetCnt;
    public int tower_floor;

    public Inventory inventory = new Inventory();
    public Record record = new Record();
    public Runes runes = new Runes();
    public Characters characters = new Characters();
    public Parties parties = new Parties(PartyType.normal);
    public Party colosseumParty = new Party(PartyType.colosseum, 0);
    public Party towerParty = new Party(PartyType.tower, 0);
    public ExpeditionManager expedition = new ExpeditionManager();
    public TrainingManager training = new TrainingManager();
    public Boxes boxes = new Boxes();
    public ItemPocket pocket = new ItemPocket();
    public Lab lab = new Lab();
    public AbilityManager ability = new AbilityManager();
    public AchieveManager achieveMgr = new AchieveManager();
    public RelayQuestManager relayQuestMgr = new RelayQuestManager();
    public TutorialManager tutorialMgr = new TutorialManager();
    public PlayerExpManager expMgr = new PlayerExpManager();
    public GameReporter gameReporter = new GameReporter();
    public EventManager eventMgr = new EventManager();
    NoticeManager m_noticeMgr;

    /// <summary>
    /// The notices sit on a kept object of their own, made on first use.
    /// </summary>
    public NoticeManager noticeMgr
    {
        get
        {
            if (m_noticeMgr == null)
            {
                var obj = new UnityEngine.GameObject("(dont destroy) notice");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                m_noticeMgr = obj.AddComponent<NoticeManager>();
            }
            return m_noticeMgr;
        }
    }

    /// <summary>
    /// The AP the player's level holds at most (ExpSheet max_ap).
    /// </summary>
    public int apMax
    {
        get
        {
            ExpData d = ExpSheet.sheet.GetItem(level);
            return d == null ? 0 : d.max_ap;
        }
    }

    /// <summary>
    /// Whether the player holds value of the money: gold, AP or titans (tp); NONE costs nothing,
    /// and the other kinds are not held on the client.
    /// </summary>
    public bool CheckMoney(MoneyType type, int value)
    {
        switch (type)
        {
            case MoneyType.NONE: return true;
            case MoneyType.GOLD: return gold >= value;
            case MoneyType.AP: return ap >= value;
            case MoneyType.TITAN: return tp >= value;
        }
        return false;
    }

    /// <summary>
    /// Takes value of the money off (a negative value adds it).
    /// </summary>
    public void UseMoney(MoneyType type, int value)
    {
        switch (type)
        {
            case MoneyType.GOLD: gold -= value; break;
            case MoneyType.AP: ap -= value; break;
            case MoneyType.TITAN: tp -= value; break;
        }
    }

    /// <summary>
    /// Adds the hero of the reply or updates the held one; isNew flags a hero just obtained.
    /// </summary>
    public void AddorUpdateCharacter(CharacterResponse res, bool isNew = true)
    {
        characters.AddOrUpdate(res, isNew);
    }

    System.Collections.Generic.Dictionary<int, BoostResponse> boosts = new System.Collections.Generic.Dictionary<int, BoostResponse>();

    /// <summary>
    /// Keeps the boost of the reply's kind (its ItemSubType), replacing the one before.
    /// </summary>
    public void SetBoost(BoostResponse res)
    {
        boosts[res.type] = res;
    }

    BoostResponse GetBoost(ItemSubType type)
    {
        BoostResponse b;
        if (!boosts.TryGetValue((int)type, out b) || b.e_dtm <= RealTime.second) return null;
        return b;
    }

    /// <summary>
    /// The exp rate boost still running, or null.
    /// </summary>
    public BoostResponse GetExpBoost() { return GetBoost(ItemSubType.EXP_RATE); }

    /// <summary>
    /// The gold rate boost still running, or null.
    /// </summary>
    public BoostResponse GetGoldBoost() { return GetBoost(ItemSubType.GOLD_RATE); }

    public User()
    {
    }
}
