using System.Collections;
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The growth tab: materials picked from the grow item list are added to an editor that previews
/// the level and exp they would give; Grow sends them (setGrowup) and the tab starts over.
/// </summary>
[Version("v4")]
public class ModuleGrow : ModuleCharacter
{
	public PopupMemberInfo popup;
	public TextMeshProUGUI level;
	public Image expBar;
	public Button growBtn;
	public UIGrowItemList materials;

	public CharacterGrowEditor editor { get; private set; }

	protected override void UpdateModule()
	{
		base.UpdateModule();
		editor = (selectedChar != null) ? new CharacterGrowEditor(selectedChar) : null;
		if (editor != null) editor.onAddUpdate = UpdatePanel;
		UpdatePanel();
	}

	void UpdatePanel()
	{
		if (editor == null) return;
		level.text = editor.level.ToString();
		expBar.fillAmount = editor.normalizedExp;
		growBtn.interactable = editor.materialCount > 0;
	}

	/// <summary>
	/// A tapped material goes into the preview, its stack showing what is left; a second tap on it
	/// takes it back out.
	/// </summary>
	public void OnClickGrowItem(UIGrowItemSlot slot)
	{
		if (editor == null || slot.item == null) return;
		if (editor.GetMaterial(slot.item.no) != null) editor.SubMaterial(slot);
		else if (editor.AddMaterial(slot, false) == 1) slot.cnt = slot.item.cnt - editor.GetMaterial(slot.item.no).count;
		UpdatePanel();
	}

	public void OnClickGrow()
	{
		if (editor == null || editor.materialCount == 0) return;
		CoroutineRunner.Start(Grow());
	}

	IEnumerator Grow()
	{
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.SetGrowup(selectedChar.charNo, editor.list);
		yield return req;

		Locker.Release();
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		if (popup != null) popup.RenewCharacter();
		selectedChar = Reef.user.characters[selectedChar.charNo];
		materials.SetFilter(materials.sort.element);
	}
}
