/// <summary>
/// Server error codes kept as strings, so they are compared as text; an empty parameter, for
/// example, is "501".
/// </summary>
[Version("v4")]
public static class ServerError {
    public const string EMPTY_PARAM    = "501";
    public const string LOGIN_NOACCOUNT = "506";
    public const string DELETED_ACCOUNT = "7301";
    public const string BLOCKED_ACCOUNT = "7303";
    public const string INVALID_VERSION = "505";
}
