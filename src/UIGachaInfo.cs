using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Protocols
{
	/// <summary>
	/// The chosen gacha: its description image (loaded from the server), its price, and the hero
	/// preview, which is hidden while the gacha runs.
	/// </summary>
	public class UIGachaInfo : MonoBehaviour
	{
		public RawImage desc;
		public TextMeshProUGUI price;
		public GameObject preview;

		public void UpdateInfo(UIGachaItem item)
		{
			if (item == null)
				return;
			if (!string.IsNullOrEmpty(item.descImg))
				Galrarel.CoroutineRunner.Start(RemoteTextureLoader.Load(desc, item.descImg, RemoteTextureType.Gacha));
			price.text = string.Format("{0:#,0}", item.priceValue);
		}

		public void SetActivePreview(bool active)
		{
			preview.SetActive(active);
		}
	}
}
