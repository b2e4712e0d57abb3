/*
 * Simpler toast message with no resizing and no animation. Show activates it, and it destroys
 * itself at once when its time runs out or it is pressed. Destroying it marks the request closed.
 */
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Version("v4")]
public class ToastMessage2 : MonoBehaviour, IPointerDownHandler
{
	public CustomYield request;

	public RectTransform frame;
	public TextMeshProUGUI text;

	float time;

	public bool resize;

	/// <summary>
	/// How long the toast stays, in seconds of physics-step time.
	/// </summary>
	public float life = 3f;

	public float duration = 0.1f;

	public string message {
		get {
			return text.text;
		}
		set {
			text.text = value;
		}
	}

	public void Show(CustomYield req)
	{
		request = req;
		gameObject.SetActive(true);
	}

	public void Destroy(Object obj)
	{
		// Destroys the object straight away with no fade. Calls to Destroy in this class go
		// through here.
		UnityEngine.Object.Destroy(obj);
	}

	void OnEnable()
	{
		time = 0f;
	}

	void OnDestroy()
	{
		LeanTween.cancel(gameObject);
		// Closing the request lets whatever waits on this toast go on.
		if (request != null) request.closed = true;
	}

	void FixedUpdate()
	{
		time += Time.deltaTime;
		if (time >= life) {
			Destroy(gameObject);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Ends the lifetime so the next physics step removes the toast.
		time = life;
	}
}
