using TMPro;
using UnityEngine;

namespace Utility
{
	/// <summary>
	/// One line of the probability list.
	/// </summary>
	public class ProbabilityText : MonoBehaviour
	{
		public TextMeshProUGUI text;

		public RectTransform rt { get { return transform as RectTransform; } }

		public void SetText(string value)
		{
			text.text = value;
		}
	}
}
