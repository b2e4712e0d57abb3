/// <summary>
/// The intro an action plays before it runs (CharacterDetailData names it per action kind).
/// </summary>
public enum ActionIntroType
{
    none = 0,
    common,
    illust,
    special,
}
