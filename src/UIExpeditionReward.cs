using TMPro;
using UnityEngine;

/// <summary>
/// What a mission gives and costs: the exp each member earns and the AP it takes.
/// </summary>
public class UIExpeditionReward : MonoBehaviour
{
	public TextMeshProUGUI exp;
	public TextMeshProUGUI ap;

	ExpeditionData m_data;
	public ExpeditionData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			exp.text = string.Format("{0:#,0}", value.c_exp);
			ap.text = value.ap.ToString();
		}
	}
}
