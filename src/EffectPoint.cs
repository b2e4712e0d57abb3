/// <summary>
/// Where on a character an effect or a thrown object sits. The points a character stores are
/// numbered as ViewerCharacter stores them (head 0 to special_02 8, weapon 9); ground, bothhands
/// and camera are resolved by the caller.
/// </summary>
public enum EffectPoint
{
    head = 0,
    body,
    root,
    righthand,
    lefthand,
    righttoe,
    lefttoe,
    special_01,
    special_02,
    weapon,
    ground,
    bothhands,
    camera,
}
