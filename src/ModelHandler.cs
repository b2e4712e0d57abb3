/*
 * Turns UI pointer events into callbacks. A drag reports horizontal movement times speed through
 * onRotate. A click fires onClick only when no drag is under way, since isDrag is set between
 * begin drag and end drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ModelHandler : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
	[System.Serializable] public class OnRotate : UnityEngine.Events.UnityEvent<float> { }
	[System.Serializable] public class OnClick : UnityEngine.Events.UnityEvent { }

	public float speed = 1f;
	public OnRotate onRotate;
	public OnClick onClick;

	bool isDrag;

	public void OnDrag(PointerEventData eventData)
    {
		if (onRotate != null) onRotate.Invoke(eventData.delta.x * speed);
    }

	public void OnPointerClick(PointerEventData eventData)
	{
		if (isDrag)
			return;

		if (onClick != null) onClick.Invoke();
	}

    public void OnBeginDrag(PointerEventData eventData)
    {
		isDrag = true;
	}

    public void OnEndDrag(PointerEventData eventData)
    {
		isDrag = false;
	}
}
