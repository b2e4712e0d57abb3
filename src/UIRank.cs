using TMPro;
using UnityEngine;

/// <summary>
/// Shows a rank as its letter.
/// </summary>
public class UIRank : MonoBehaviour
{
	public TextMeshProUGUI text;

	RankType m_rank;
	public RankType rank
	{
		get { return m_rank; }
		set
		{
			m_rank = value;
			text.text = value.ToString();
		}
	}
}
