using UnityEngine;

/// <summary>
/// The icon of a money: one child icon a money type, in MoneyType order; setting type shows the
/// matching one.
/// </summary>
[Version("v4")]
public class MoneyIcon : MonoBehaviour
{
	public GameObject[] icons;

	MoneyType m_type;

	public MoneyType type
	{
		get { return m_type; }
		set
		{
			m_type = value;
			if (icons == null) return;
			for (int i = 0; i < icons.Length; i++)
			{
				if (icons[i] != null) icons[i].SetActive(i == (int)value);
			}
		}
	}
}
