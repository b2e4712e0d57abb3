using UnityEngine;

/// <summary>
/// The login identity of this device: what getUserInfo needs to log in (utype, id, pw) and what
/// the server answered about the player. Kept in PlayerPrefs, so deleting all prefs forgets it.
/// </summary>
public class Account
{
    const string key_unum    = "key.account.unum";
    const string key_utype   = "key.account.utype";
    const string key_id      = "key.account.id";
    const string key_pw      = "key.account.pw";
    const string key_nname   = "key.account.nname";
    const string key_gname   = "key.account.gname";
    const string key_uicon   = "key.account.uicon";
    const string key_ustatus = "key.account.ustatus";

    public string unum = string.Empty;
    public UserType utype = UserType.P;
    public string id = string.Empty;
    public string pw = string.Empty;
    public string nname = string.Empty;
    public string gname = string.Empty;
    public int uicon = 0;
    public UserStatus ustatus = UserStatus.OK;

    public Account()
    {
    }

    /// <summary>
    /// The saved account, or null when none was saved on this device.
    /// </summary>
    public static Account Read()
    {
        var unum = PlayerPrefs.GetString(key_unum, string.Empty);
        var id = PlayerPrefs.GetString(key_id, string.Empty);
        if (string.IsNullOrEmpty(unum) && string.IsNullOrEmpty(id))
            return null;

        var account = new Account();
        account.unum = unum;
        account.id = id;
        account.utype = (UserType)PlayerPrefs.GetInt(key_utype, (int)UserType.P);
        account.pw = PlayerPrefs.GetString(key_pw, string.Empty);
        account.nname = PlayerPrefs.GetString(key_nname, string.Empty);
        account.gname = PlayerPrefs.GetString(key_gname, string.Empty);
        account.uicon = PlayerPrefs.GetInt(key_uicon, 0);
        account.ustatus = (UserStatus)PlayerPrefs.GetInt(key_ustatus, (int)UserStatus.OK);
        return account;
    }

    public void Save()
    {
        PlayerPrefs.SetString(key_unum, unum ?? string.Empty);
        PlayerPrefs.SetInt(key_utype, (int)utype);
        PlayerPrefs.SetString(key_id, id ?? string.Empty);
        PlayerPrefs.SetString(key_pw, pw ?? string.Empty);
        PlayerPrefs.SetString(key_nname, nname ?? string.Empty);
        PlayerPrefs.SetString(key_gname, gname ?? string.Empty);
        PlayerPrefs.SetInt(key_uicon, uicon);
        PlayerPrefs.SetInt(key_ustatus, (int)ustatus);
    }
}
