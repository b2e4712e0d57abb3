using System;
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The account as the login_new replies give it, with the key names of user_info in
/// getTargetUserInfo (u_num, n_nm, g_nm, u_icon), the user type by name as the client sends it,
/// the status, the new id and pw of addUserInfo, the server name and the tester flag. u_icon is
/// the icon number as setUserInfo sends it.
/// </summary>
[Version("v4")]
public class UserResponse : ReefResponse
{
    public string unum;
    public UserType utype;
    public int uicon;
    public string gname;
    public string nname;
    public UserStatus ustatus;
    public string id;
    public string pw;
    public string server_name;
    public int tester;

    public UserResponse() : base() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        unum = json.GetString("u_num");
        utype = (UserType)Enum.Parse(typeof(UserType), json.GetString("u_type"));
        uicon = json.GetInt("u_icon");
        nname = json.GetString("n_nm");
        gname = json.GetString("g_nm");
        ustatus = (UserStatus)json.GetInt("u_status");
        id = json.GetString("id");
        pw = json.GetString("pw");
        server_name = json.GetString("server_name");
        tester = json.GetInt("tester");
    }
}
