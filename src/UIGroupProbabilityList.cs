using TMPro;
using UnityEngine;

namespace Utility
{
	/// <summary>
	/// A group's block of the probability popup, headed by the group's number in the list.
	/// </summary>
	public class UIGroupProbabilityList : MonoBehaviour
	{
		public TextMeshProUGUI title;

		public int gachaNo { get; private set; }

		public RectTransform rt { get { return transform as RectTransform; } }

		public void SetList(int idx, int gachaNo)
		{
			this.gachaNo = gachaNo;
			title.text = idx.ToString();
		}
	}
}
