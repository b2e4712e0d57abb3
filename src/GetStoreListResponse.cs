/*
 * On a successful result, turns each entry of res_store_list into a StoreItemResponse and collects
 * them in list in the server's order; GetStoreListRequest sorts them afterwards.
 */
using Galrarel;
using System.Collections.Generic;

[Version("v4")]
public class GetStoreListResponse : ReefResponse
{
    public List<StoreItemResponse> list;

    public GetStoreListResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        list = new List<StoreItemResponse>();
        var ilist = json.GetList("res_store_list", false);

        foreach(var i in ilist)
        {
            var response = new StoreItemResponse();
            response.FromJson(i as Dictionary<string, object>);
            list.Add(response);
        }
    }
}
