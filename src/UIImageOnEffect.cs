using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flashes a white glow over an image that has just changed, fading it out.
/// </summary>
public class UIImageOnEffect : MonoBehaviour
{
	public Image glow;
	public float time = 0.4f;

	public void OnImageEffect()
	{
		LeanTween.cancel(glow.gameObject);
		glow.gameObject.SetActive(true);
		glow.color = Color.white;
		LeanTween.color(glow.rectTransform, new Color(1f, 1f, 1f, 0f), time).setOnComplete(() => glow.gameObject.SetActive(false));
	}
}
