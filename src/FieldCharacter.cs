/// <summary>
/// A hero as it goes through an area: its stats at its level, and the hp it keeps from one
/// battle to the next (full when it sets out). pno names the penalty the area lays on it
/// (PenaltySheet), put on as an option when a battle starts.
/// </summary>
public class FieldCharacter
{
    public Character character;
    public string pno;
    public BattleStat stat = new BattleStat();
    public int hp;
    public bool no_heal;
    public bool no_continue;

    public FieldCharacter(Character character, string pno)
    {
        this.character = character;
        this.pno = pno;
        int lv = character.level;
        stat.hpMax = Formula.hpMax(character, lv, true);
        stat.atk = Formula.atk(character, lv, true);
        stat.def = Formula.def(character, lv, true);
        stat.eva = Formula.eva(character, lv, true);
        stat.hit = Formula.hit(character, lv, true);
        stat.cri = Formula.cri(character, lv, true);
        hp = stat.hpMax;
    }

    public void AddExp(int exp)
    {
        character.AddExp(exp);
    }

    /// <summary>
    /// The fighter takes the hp this character has left.
    /// </summary>
    public void Load(BattlePlayer p)
    {
        p.hp = hp;
    }

    public void OnStart(BattlePlayer p)
    {
        if (string.IsNullOrEmpty(pno))
        {
            return;
        }
        PenaltyData penalty = PenaltySheet.sheet.GetItem(pno);
        if (penalty != null)
        {
            p.OnOption((int)penalty.type, penalty.turn == 0 ? -1 : penalty.turn, penalty.val);
        }
    }

    /// <summary>
    /// Keeps the fighter's hp for the next battle.
    /// </summary>
    public void Commit(BattlePlayer p)
    {
        hp = p.hp;
    }
}
