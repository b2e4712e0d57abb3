using System.Collections.Generic;

/// <summary>
/// The items a message carries, each with its count.
/// </summary>
public class UIPostInfo : UIRewardList
{
	PostData m_data;
	public PostData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			SetRewards(new List<string>(value.items), new List<int>(value.counts));
		}
	}
}
