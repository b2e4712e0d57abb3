/*
 * Reads the battle item pocket from a successful reply. Only the first element of the battle_item
 * list is used: its level goes to lv and its item numbers i_num_0 to i_num_3 go to slot_0 to
 * slot_3.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetBattleItemResponse : ReefResponse
{
	public int lv;
	public string slot_0;
	public string slot_1;
	public string slot_2;
	public string slot_3;

    protected override void FromJson(Dictionary<string, object> json)
	{
    
		base.FromJson(json);
    
		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}
		
		// The element is cast directly, so anything other than a dictionary throws
		// InvalidCastException.
		var item = (Dictionary<string, object>)json.GetList("battle_item", false)[0];
		
		this.lv = item.GetInt("lv", true);
		this.slot_0 = item.GetString("i_num_0", true);
		this.slot_1 = item.GetString("i_num_1", true);
		this.slot_2 = item.GetString("i_num_2", true);
		this.slot_3 = item.GetString("i_num_3", true);
		
    }
	
}
