/*
 * Asks the server for the number of chat rooms, sending no parameters. On success the count is
 * copied into the shared ReefDefine.max_chat_channel_no.
 */
using Galrarel;
using Galrarel.Network;

public class GetChatMaxChannelRequest : LoaderRequest<GetChatMaxChannelResponse>
{
	const string ver = "v4";
	const string target = "etc/getChatRoomCount.php";

    public GetChatMaxChannelRequest() : base(ver, target)
    {

        // 리퀘스트 생성
        string input = target;
        NetworkManager.GET(this, input, ver);

    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        // The response keeps -1 when chat_tot is missing, so only a positive count replaces the
        // current value. A count of 0 or -1 leaves it unchanged.
        if (response.maxChannel > 0)
        {
            ReefDefine.max_chat_channel_no = response.maxChannel;
        }
    }
	
	#region Report
    public override string displayError
    {
        get
        {
            var overrideError = base.displayError;
            if (string.IsNullOrEmpty(overrideError) == false)
            {
                return overrideError;
            }
            return GameString.GetStringFormat("err_getChatMaxChannel", response.error);
        }
    }
	#endregion

}
