using UnityEngine;

/// <summary>
/// A tab of the member info that shows the selected character. Setting the character refreshes an
/// active tab; contents is shown only while a character is selected.
/// </summary>
[Version("v4")]
public class ModuleCharacter : ModuleBase
{
	public GameObject contents;

	Character m_selectedChar;

	public Character selectedChar
	{
		get { return m_selectedChar; }
		set
		{
			m_selectedChar = value;
			if (gameObject.activeInHierarchy) UpdateModule();
		}
	}

	protected override void UpdateModule()
	{
		base.UpdateModule();
		if (contents != null) contents.SetActive(selectedChar != null);
		if (empty != null) empty.SetActive(selectedChar == null);
	}
}
