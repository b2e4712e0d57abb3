using Galrarel;
using UnityEngine;

/// <summary>
/// The 3D stage that shows a character beside the member popups (prefab "preview"). One at a time:
/// Show makes it or hands back the open one, Close removes it. In Hide mode the stage stays but the
/// character is not shown; PopupLayer hides its background while a preview shows.
/// </summary>
[Version("v4")]
public class Preview : MonoBehaviour
{
	static Preview _me;

	public Transform stage;
	public PreviewType type;

	PreviewMode m_mode = PreviewMode.Show;
	Player current;
	Coroutine loading;

	public static bool isActive
	{
		get { return _me != null && _me.gameObject.activeSelf && _me.mode == PreviewMode.Show; }
	}

	public static Preview Show()
	{
		if (_me == null)
		{
			Preview prefab = Resources.Load<Preview>("preview");
			_me = Instantiate(prefab);
		}
		_me.mode = PreviewMode.Show;
		return _me;
	}

	public static void Close()
	{
		if (_me == null) return;
		Destroy(_me.gameObject);
		_me = null;
	}

	public PreviewMode mode
	{
		get { return m_mode; }
		set
		{
			m_mode = value;
			if (stage != null) stage.gameObject.SetActive(value == PreviewMode.Show);
		}
	}

	/// <summary>
	/// Replaces the shown character; onLoad gets the new model once it has loaded. A load still
	/// running for an earlier character is dropped.
	/// </summary>
	public void SetCharacter(Character character, System.Action<Player> onLoad)
	{
		if (loading != null) CoroutineRunner.Stop(loading);
		if (current != null) Destroy(current.gameObject);
		current = null;

		loading = CoroutineRunner.Start(this, ReefUtil.LoadCharacter<Player>(character, p =>
		{
			loading = null;
			current = p;
			if (stage != null) p.transform.SetParent(stage, false);
			if (onLoad != null) onLoad(p);
		}));
	}

	void OnDestroy()
	{
		if (_me == this) _me = null;
	}
}
