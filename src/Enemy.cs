/// <summary>
/// A monster: a character from the CharacterSheet at a level, with every skill at level 1.
/// </summary>
public class Enemy : Character
{
    public Enemy(CharacterData data, RankType rank, int level) : base(data, rank, level)
    {
    }

    public Enemy(CharacterData data, int level) : base(data, RankType.UNRANKED, level)
    {
    }
}
