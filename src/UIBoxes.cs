using UnityEngine;

namespace Utility
{
	/// <summary>
	/// The shelf of boxes behind a new box: Show brings it in, SetNewBoxEffect drops the new box
	/// onto its place with a bounce.
	/// </summary>
	public class UIBoxes : MonoBehaviour
	{
		public CanvasGroup canvas;
		public GameObject newBox;
		public float time = 0.3f;

		public void Show()
		{
			gameObject.SetActive(true);
			canvas.alpha = 0f;
			LeanTween.alphaCanvas(canvas, 1f, time);
		}

		public void SetNewBoxEffect()
		{
			newBox.SetActive(true);
			newBox.transform.localScale = Vector3.one * 1.5f;
			LeanTween.scale(newBox, Vector3.one, time).setEase(LeanTweenType.easeOutQuart);
		}
	}
}
