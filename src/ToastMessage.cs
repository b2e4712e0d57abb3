/*
 * Toast message that resizes its frame to fit the text, fades and scales in on Show, and removes
 * itself after a set lifetime. Pressing it ends the lifetime early. Removal animates out before
 * destroying and marks the request closed.
 */
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Version("v4")]
public class ToastMessage : MonoBehaviour, IPointerDownHandler
{
	public CustomYield request;

	public CanvasGroup canvas;
	public RectTransform frame;
	public TextMeshProUGUI text;

	float time;

	public bool resize;

	public float life = 3f;

	/// <summary>
	/// Length in seconds of both the show and the hide tweens.
	/// </summary>
	public float duration = 0.1f;

	/// <summary>
	/// The frame never gets smaller than this, however short the text is.
	/// </summary>
	public Vector2 minSize = new Vector2(250, 50);
	/// <summary>
	/// Padding added to the measured text size.
	/// </summary>
	public Vector2 extra = new Vector2(100, 100);

	public string message {
		get {
			return text.text;
		}
		set {
			text.text = value;
			// For example, text measuring 120x30 plus 100x100 of padding gives 220x130. The width
			// is then raised to the 250 minimum, so the frame is 250x130.
			var size = new Vector2(text.preferredWidth, text.preferredHeight) + extra;
			size.x = Mathf.Max(size.x, minSize.x);
			size.y = Mathf.Max(size.y, minSize.y);
			frame.sizeDelta = size;
		}
	}

	public void Show(CustomYield req)
	{
		request = req;
		gameObject.SetActive(true);
		if (canvas == null) {
			return;
		}
		canvas.alpha = 0f;
		LeanTween.alphaCanvas(canvas, 1f, duration);
		transform.localScale = Vector3.zero;
		LeanTween.scale(gameObject, Vector3.one, duration);
	}

	/// <summary>
	/// This method hides the inherited Destroy, so calls from this class animate out before the
	/// object is really destroyed.
	/// </summary>
	public void Destroy(Object obj)
	{
		// Cancels the show tween first, so the two animations do not fight.
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.zero, duration);
		LeanTween.alphaCanvas(canvas, 0f, duration).setOnComplete(()=>
		{
			UnityEngine.Object.Destroy(obj);
		});
	}

	void OnEnable()
	{
		time = 0f;
	}

	void OnDestroy()
	{
		LeanTween.cancel(gameObject);
		// Marks the request closed so that anything waiting on this toast can go on.
		if (request != null) request.closed = true;
	}

	void FixedUpdate()
	{
		// Counts time in physics steps; the toast goes once the total reaches life.
		time += Time.deltaTime;
		if (time >= life) {
			Destroy(gameObject);
			// Disabling stops further steps from starting a second hide animation.
			enabled = false;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Setting time to life makes the next physics step remove the toast.
		time = life;
	}
}
