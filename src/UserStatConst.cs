/// <summary>
/// Float constants per stat: hp and both attack values use 1.22, while def, res and crit use 1.05.
/// </summary>
public static class UserStatConst {
    public const float hp = 1.22f;
    public const float p_atk = 1.22f;
    public const float m_atk = 1.22f;
    public const float def = 1.05f;
    public const float res = 1.05f;
    public const float crit = 1.05f;
}
