/*
 * Requests the charge items of one shop, identified by shop_no. On success it sorts the parsed
 * list in place by item_no, so anyone reading response.list afterwards sees that order.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetChargeItemListRequest : LoaderRequest<GetChargeItemListResponse>
{
    const string ver = "v4";
    const string target = "shop/getChargeItemList.php";

    string unum;
	string udid;
	int shopNo;
	
	public GetChargeItemListRequest(string unum, int shopNo) : base(ver, target)
    {
        this.unum = unum;
		this.shopNo = shopNo;
        // 리퀘스트 생성
        var input = target
			.SetParam("u_num", this.unum)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier)
			.AddParam("shop_no", this.shopNo);
			
		
        NetworkManager.GET(this, input, ver);
    }
	
	protected override void OnSuccess()
    {
	    base.OnSuccess();
		// 판매순서로 정렬
		response.list.Sort((ChargeItemResponse a, ChargeItemResponse b)=>{
			// With item_no values 3, 1, 2 the list becomes 1, 2, 3. List.Sort is not stable, so
			// entries with equal item_no may end up in either order.
			return a.item_no.CompareTo(b.item_no);
		});
    }

    public override string displayError
    {
        get
        {
            var overrideError = base.displayError;
            if (string.IsNullOrEmpty(overrideError) == false)
            {
                return overrideError;
            }
            return GameString.GetStringFormat("err_getchargeitemlist", response.error);
        }
    }

}
