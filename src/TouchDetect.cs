/*
 * On each left mouse release, clones sample under this transform at the pointer, mapping screen
 * position into 1280 by 720. On a 1920x1080 screen, (960, 540) becomes (640, 360).
 */
using UnityEngine;

public class TouchDetect : MonoBehaviour
{
	public GameObject sample;

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			var obj = Instantiate(sample);
			obj.SetActive(true);
			RectTransform rect = obj.transform as RectTransform;
			rect.SetParent(transform);

			Vector2 vec = Input.mousePosition;
			Debug.LogFormat("Screen : {0}-{1}", vec.x, vec.y);
			vec = new Vector2(vec.x / Screen.width, vec.y / Screen.height);
			vec.x *= 1280f;
			vec.y *= 720f;
			rect.anchoredPosition = vec;

			rect.localScale = Vector3.one;
		}
	}
}
