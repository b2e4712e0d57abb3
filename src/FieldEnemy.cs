/// <summary>
/// A monster in a battle party, with its place in the enemy line.
/// </summary>
public class FieldEnemy : FieldCharacter
{
    public int position;

    public FieldEnemy(Enemy enemy) : base(enemy, null)
    {
    }
}
