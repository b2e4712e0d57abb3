/*
 * Singleton that spawns toast messages as children of itself. Each toast gets a new request
 * object, which ToastMessage2 marks closed when it is destroyed, and Show returns that object to
 * the caller.
 */
using UnityEngine;

[Version("v4")]
public class Toast : MonoBehaviour
{
	/* Sigleton */
	static Toast _me;

	public ToastMessage2 pref;

	public static CustomYield Show(string message, float life = 3f)
	{
		// Returns null when no toast host is enabled, so callers have no request object to wait
		// on.
		if (_me == null)
			return null;
		return _me.AddMessage(message, life);
	}

	void OnEnable()
	{
		_me = this;
	}

	void OnDisable()
	{
		_me = null;
	}

	public CustomYield AddMessage(string message, float life)
	{
		var t = Instantiate(pref);
		t.life = life;
		t.message = message;
		return _Add(t);
	}

	public CustomYield _Add(ToastMessage2 t)
	{
		t.transform.SetParent(transform);
		t.transform.localScale = Vector3.one;
		// Places each new toast at the host's origin, at normal scale.
		t.transform.localPosition = Vector3.zero;
		t.Show(new CustomYield());
		return t.request;
	}

	void _RemoveToast()
	{
		while (transform.childCount > 0) {
			var child = transform.GetChild(0);
			child.SetParent(null);
			Destroy(child.gameObject);
		}
	}
}
