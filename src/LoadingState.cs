/// <summary>
/// Stages of loading, from database and data through resources and sound to completion, plus an
/// error state.
/// </summary>
[Version("v4")]
public enum LoadingState
{
    Enter,
    Init,
    DB,
    Data,
    Resources,
    Sound,
    Complete,
    Error
}
