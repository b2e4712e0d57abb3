using TMPro;
using UnityEngine;

/// <summary>
/// A price: the money's icon (one child icon a money type, in MoneyType order) and the amount.
/// </summary>
public class UIPrice : MonoBehaviour
{
	public GameObject[] icons;
	public TextMeshProUGUI text;

	MoneyType m_type;
	int m_price;

	public MoneyType type
	{
		get { return m_type; }
		set
		{
			m_type = value;
			for (int i = 0; i < icons.Length; i++)
				icons[i].SetActive(i == (int)value);
		}
	}

	public int price
	{
		get { return m_price; }
		set
		{
			m_price = value;
			text.text = string.Format("{0:#,0}", value);
		}
	}
}
