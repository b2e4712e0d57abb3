using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
	/// <summary>
	/// The big box of the new box popup: its icon, and the white glow that swells over it for a
	/// given time before it opens.
	/// </summary>
	public class UIBigBox : MonoBehaviour
	{
		public Image icon;
		public Image white;

		public void SetIcon(ItemData data)
		{
			Galrarel.ImagePool.GetSprite(icon, "s/icon/item_s", data.icon);
		}

		public void SetWhiteEffect(float time)
		{
			white.gameObject.SetActive(true);
			white.color = new Color(1f, 1f, 1f, 0f);
			LeanTween.color(white.rectTransform, Color.white, time);
		}
	}
}
