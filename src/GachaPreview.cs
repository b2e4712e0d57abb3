using UnityEngine;

/// <summary>
/// The gacha scene's box stage. It lives across the gacha's popups: a new character's own preview
/// hides it while it shows, and leaving the gacha deletes it.
/// </summary>
[Version("v4")]
public class GachaPreview : MonoBehaviour
{
	static GachaPreview _me;

	public static void SetActive(bool val)
	{
		if (_me == null) return;
		_me.gameObject.SetActive(val);
	}

	public static void Delete()
	{
		if (_me == null) return;
		Destroy(_me.gameObject);
		_me = null;
	}

	void Awake()
	{
		_me = this;
	}

	void OnDestroy()
	{
		if (_me == this) _me = null;
	}
}
