/*
 * Asks for every field with the user number and the device id through NetworkManager.GET, called
 * from the constructor, and parses the reply as a SetFieldResponse. On success, each listed
 * field's status is written into the user's record. Errors fall back to err_getField with the
 * server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The state of every field; the reply has the field_info list that setFieldInfo answers with.
/// </summary>
[Version("v4")]
public class GetFieldRequest : LoaderRequest<SetFieldResponse>
{
    const string ver = "v4";
    const string target = "field/getFieldInfo.php";

    public GetFieldRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        // Each entry is stored by its fno; fields absent from the reply are not touched here.
        for (int i = 0, max = response.list.Count; i < max; ++i)
        {
            FieldResponse field = response.list[i];
            user.record.SetField(field.fno, field.status);
        }
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getField", response.error);
        }
    }
}
