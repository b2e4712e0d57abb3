/*
 * Parses the ability list in a server reply. GetAbilityResponse lets ReefResponse read the common
 * fields and stops when result is false. Otherwise it turns each entry of "ability_info" into an
 * AbilityResponse.
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;
using UnityEngine;

#region GetAbility
[Version("v4")]
public class AbilityResponse
{
    public int job = 0;
    public string lv;

    /// <summary>
    /// Returns false and keeps the defaults when the dictionary is null. Otherwise it reads
    /// "ability_job" into job and "lv" as a string.
    /// </summary>
    public bool FromJson(Dictionary<string, object> json)
    {
        if (json == null)
            return false;

        job = json.GetInt("ability_job");
        lv = json.GetString("lv");

        return true;
    }
}

[Version("v4")]
public class GetAbilityResponse : ReefResponse
{
	public List<AbilityResponse> list = new List<AbilityResponse>();

	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);

		if (!result)
			return;
			
		var dataList = json.GetList("ability_info");
        foreach(var data in dataList)
        {
            var  response = new AbilityResponse();
            // The bool from FromJson is not checked, so an entry that is not a dictionary still
            // adds an AbilityResponse with job 0 and lv null.
            response.FromJson(data as Dictionary<string, object>);
            list.Add(response);
        }
    }
}
#endregion
