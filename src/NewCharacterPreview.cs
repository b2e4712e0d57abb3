using Galrarel;
using UnityEngine;

/// <summary>
/// The stage that presents a newly gained character (prefab "new character preview"). isLoaded
/// turns true once the model is in place, and only then may the popup close.
/// </summary>
[Version("v4")]
public class NewCharacterPreview : MonoBehaviour
{
	public Transform stage;

	public bool isLoaded { get; private set; }

	public static NewCharacterPreview Show()
	{
		NewCharacterPreview prefab = Resources.Load<NewCharacterPreview>("new character preview");
		return Instantiate(prefab);
	}

	public void SetCharacter(Character character, System.Action<Player> onLoad)
	{
		isLoaded = false;
		CoroutineRunner.Start(this, ReefUtil.LoadCharacter<Player>(character, p =>
		{
			if (stage != null) p.transform.SetParent(stage, false);
			isLoaded = true;
			if (onLoad != null) onLoad(p);
		}));
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
