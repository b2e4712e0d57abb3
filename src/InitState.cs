/// <summary>
/// States of the start-up sequence, listed from Enter through login, loading and opening to Quit.
/// </summary>
[Version("v4")]
public enum InitState
{
    Enter,
    Init,
    Login,
    Language,
    Signup,
    Loading,
    Opening,
    Complete,
    Next,
    Quit
}
