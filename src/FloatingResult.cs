using UnityEngine;

/// <summary>
/// A result that floats over the screen on SystemLayer for life seconds (or until tapped or the
/// back key) and then closes itself. Its request is closed when it goes, so a caller can wait
/// on it.
/// </summary>
[Version("v4")]
public abstract class FloatingResult : SystemPopup
{
	public float life = 2f;

	float time;
	bool closing;

	protected static T ShowFloating<T>(string name, float life) where T : FloatingResult
	{
		T popup = Show<T>(name);
		popup.life = life;
		return popup;
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time >= life) OnClickClose();
	}

	public void OnClickClose()
	{
		if (closing) return;
		closing = true;
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
