/*
 * Requests one page of colosseum ranking for a class, sending u_num, the device identifier, the
 * class number and start_position. Only displayError is overridden, so callers read the list that
 * GetColosseumRankResponse has already sorted.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class GetColosseumRankRequest : LoaderRequest<GetColosseumRankResponse>
{
	const string ver = "v4";
	const string target = "/colosseum/getColosseumRank.php";

    string u_num;
	string udid;
	int startPosition;
	int classNumber;

	/// <summary>
	/// classNumber comes before startPosition in the parameter list, so callers must pass the class
	/// first and the start position second.
	/// </summary>
	public GetColosseumRankRequest(string u_num, int classNumber, int startPosition) : base(ver, target)
    {

        this.u_num = u_num;
		this.startPosition = startPosition;
		this.classNumber = classNumber;

        string input = target
			.SetParam("u_num", this.u_num)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier)
			.AddParam("class", this.classNumber)
			.AddParam("start_position", this.startPosition);
        NetworkManager.GET(this, input, ver);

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
            return GameString.GetStringFormat("err_getColosseumRank", response.error);
        }
    }

}
