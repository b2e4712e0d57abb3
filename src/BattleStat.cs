/// <summary>
/// Holds six integer battle stats, all zero until Init copies hpMax, atk, def, eva, hit and cri
/// from the player's unit stat.
/// </summary>
public class BattleStat
{
    public SecInt hpMax = 0;
    public SecInt atk = 0;
    public SecInt def = 0;
    public SecInt eva = 0;
    public SecInt hit = 0;
    public SecInt cri = 0;

    public BattleStat()
    {
        hpMax = 0;
        atk = 0;
        def = 0;
        eva = 0;
        hit = 0;
        cri = 0;
    }

    public void Init(BattlePlayer p)
    {
        hpMax = p.unit.stat.hpMax;
        atk = p.unit.stat.atk;
        def = p.unit.stat.def;
        eva = p.unit.stat.eva;
        hit = p.unit.stat.hit;
        cri = p.unit.stat.cri;
    }
}
