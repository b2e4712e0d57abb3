using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
	/// <summary>
	/// The rarity frame of a new hero. rarity is the sheet's flag value (1, 2, 4, 8), which picks
	/// frames[0..3]. With reset size on, the frame appears at its rest size; otherwise it pops in.
	/// </summary>
	public class UIRarity : MonoBehaviour
	{
		public Image frame;
		public Sprite[] frames;
		public float popTime = 0.2f;

		bool resetSize;
		int m_rarity;

		public int rarity
		{
			get { return m_rarity; }
			set
			{
				m_rarity = value;
				int index = 0;
				for (int bits = value; bits > 1; bits >>= 1)
					index++;
				if (index < frames.Length)
					frame.sprite = frames[index];
				LeanTween.cancel(frame.gameObject);
				if (resetSize)
				{
					frame.transform.localScale = Vector3.one;
				}
				else
				{
					frame.transform.localScale = Vector3.zero;
					LeanTween.scale(frame.gameObject, Vector3.one, popTime).setEase(LeanTweenType.easeOutQuart);
				}
			}
		}

		public void SetFrameResetSize(bool reset)
		{
			resetSize = reset;
			if (reset)
			{
				LeanTween.cancel(frame.gameObject);
				frame.transform.localScale = Vector3.one;
			}
		}
	}
}
