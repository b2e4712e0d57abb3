/*
 * Builds list from the res_charge_item_list array of a successful reply, one ChargeItemResponse
 * per element. The request sorts the list afterwards, so here it keeps server order.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetChargeItemListResponse : ReefResponse 
{
    public List<ChargeItemResponse> list;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}

		list = new List<ChargeItemResponse>();
		
		List<object> chargeItemList = json.GetList("res_charge_item_list", false);
		foreach(object component in chargeItemList)
        {
			var charge = new ChargeItemResponse();
			charge.FromJson(component as Dictionary<string, object>);
			list.Add(charge);
		}
		
    }
	
}
