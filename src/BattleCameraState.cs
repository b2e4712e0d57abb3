/// <summary>
/// The battle camera's shots.
/// </summary>
public enum BattleCameraState
{
    Init = 0,
    Intro,
    BossIntro,
    Action,
    Fix,
    NormalScene,
    SpecialScene,
    Result,
}
