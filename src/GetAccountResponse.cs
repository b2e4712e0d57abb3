/*
 * Parses the getAccount reply. After the base parse, a failed result or a reply without an
 * idpw_info table leaves id, pw and unum null. Otherwise all three are read from that table, unum
 * from its u_num key.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetAccountResponse : ReefResponse
{
	public string id;
	public string pw;
	public string unum;

	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);

		// オブジェクトの初期化
		if (result == false) {
			return;   
		}

        //idpw_info
		if(json.ContainsKey("idpw_info") == false){
            return;
        }

        var idpw_info = json.GetTable("idpw_info", false);

        id = idpw_info.GetString("id", true);
        pw = idpw_info.GetString("pw", true);
        unum = idpw_info.GetString("u_num", true);
		
	}

}
