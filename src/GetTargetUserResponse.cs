/*
 * Parses another user's profile from a successful reply: the number, icon and names come from
 * user_info, and the level comes from base_info.
 */
using Galrarel;

[Version("v4")]
public class GetTargetUserResponse : ReefResponse
{
    public string unum;
    public string nname;
    public string gname;
    public int uicon;
    public int lv;

    public GetTargetUserResponse() { }

    protected override void FromJson(System.Collections.Generic.Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        //user_info
        var uInfo = json.GetTable("user_info");

        unum = uInfo.GetString("u_num");
        // int.Parse throws if what remains is not a plain integer.
        uicon = int.Parse(uInfo.GetString("u_icon").Substring(1)); // u67876 -> 67876
        nname = uInfo.GetString("n_nm");
        gname = uInfo.GetString("g_nm");

        //base_info
        var baseInfo = json.GetTable("base_info");
        lv = baseInfo.GetInt("lv");
    }
}
