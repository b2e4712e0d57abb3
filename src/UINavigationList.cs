using UnityEngine;

namespace Utility
{
	/// <summary>
	/// A group of shortcuts on the navigation panel: Init shows its active entries one below the
	/// other, spacing apart, and sizes the group to fit them.
	/// </summary>
	public class UINavigationList : MonoBehaviour
	{
		public float spacing = 80f;

		public void Init()
		{
			gameObject.SetActive(true);
			int shown = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				var child = transform.GetChild(i);
				if (!child.gameObject.activeSelf)
					continue;
				child.localPosition = new Vector3(0f, -shown * spacing, 0f);
				shown++;
			}
			var rt = transform as RectTransform;
			if (rt != null)
				rt.sizeDelta = new Vector2(rt.sizeDelta.x, shown * spacing);
		}
	}
}
