/// <summary>
/// Declares one call for each face state: field idle, battle idle, attack, damage, win and lose.
/// </summary>
public interface IFaceManager
{
    void FieldIdle();
    void BattleIdle();
    void Attack();
    void Damaged();
    void Win();
    void Lose();
}
