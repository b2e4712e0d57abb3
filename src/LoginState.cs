/// <summary>
/// States of the login flow, including checking, signup, a blocked account, an invalid version and
/// errors.
/// </summary>
[Version("v4")]
public enum LoginState
{
    Enter,
    Check,
    Login,
    Signup,
    Complete,
    Blocked,
    InvalidVer,
    Error
}
