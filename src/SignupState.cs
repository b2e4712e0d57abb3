/// <summary>
/// States of signup: terms, signing up, completion or error.
/// </summary>
[Version("v4")]
public enum SignupState
{
    Enter,
    Terms,
    Signup,
    Complete,
    Error
}
