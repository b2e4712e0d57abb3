/*
 * Turns pointer drags into orbit offsets on the viewer camera: a horizontal drag adds yaw and an
 * upward drag lowers the vertical offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ViewerCameraController : MonoBehaviour, IDragHandler
{
	public ViewerCamera camera;

	public float speed = 1f;

	public void OnDrag(PointerEventData eventData)
	{
		camera.horizontalDegOffset += eventData.delta.x * speed;
		camera.verticalDegOffset -= eventData.delta.y * speed;
	}
}
