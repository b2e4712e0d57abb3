using UnityEngine;

/// <summary>
/// Gives the count text a short punch whenever the count changes: it swells and settles back.
/// </summary>
public class UISellCountTextEffect : MonoBehaviour
{
	public float scale = 1.2f;
	public float time = 0.1f;

	public void OnEffect()
	{
		// A punch still running is cut short, so quick taps restart from the rest size.
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one;
		LeanTween.scale(gameObject, Vector3.one * scale, time * 0.5f).setLoopPingPong(1);
	}
}
