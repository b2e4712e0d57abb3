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

    public User()
    {
    }
}
