/*
 * Lets the player choose how many of one core item to disassemble and sends the request. Init
 * closes at once unless the item is a CORE, then starts the count at 1. The plus, minus, all and
 * max handlers change cnt, and UpdateInfo toggles the buttons so the count stays between 1 and the
 * item's stack. On success the rewards are shown, the inventory's core filter is refreshed and the
 * popup closes; on error a toast appears and the popup stays open.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class PopupDisassembleCore : SystemPopup
{
	public TextMeshProUGUI count;
	public Button plus;
	public Button minus;
	public UIToggle tgAll;
	public UISellCountTextEffect countEff;

	Item item;
	PopupInventory inven;

	/// <summary>
	/// Held as a SecInt and exposed as a plain int through the property below.
	/// </summary>
	SecInt _cnt = 0;
	public int cnt
	{
		get { return _cnt; }
		set { _cnt = value; }
	}

	public static PopupDisassembleCore ShowPopup(Item i, PopupInventory inven)
	{
		PopupDisassembleCore p = SystemPopup.Show<PopupDisassembleCore>("popup disassemble core", false);
		p.Init(i, inven);
		return p;
	}

	void Init(Item i, PopupInventory inven)
	{
		if (i == null || i.data.type != ItemType.CORE )
		{
			OnClickClose();
			return;
		}

		item = i;
		this.inven = inven;
		cnt = 1;

		UpdateInfo();
	}

	void UpdateInfo()
	{
		// The buttons are the only bound on cnt: with 5 items and cnt 5 plus is disabled, and with
		// cnt 1 minus is disabled.
		plus.interactable = cnt < item.cnt;
		minus.interactable = cnt > 1;
		count.text = cnt.ToString();
	}

	public void OnClickAll()
	{
		// Flipping the toggle on selects the whole stack, and flipping it off goes back to 1.
		tgAll.isOn = !tgAll.isOn;

		if (tgAll.isOn)
			cnt = item.cnt;
		else
			cnt = 1;

		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickMax()
	{
		cnt = item.cnt;

		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickPlus()
	{
		++cnt;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickMinus()
	{
		--cnt;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickDisassembleCore()
	{
		StartCoroutine(DisassembleCoroutine());
	}

	IEnumerator DisassembleCoroutine()
	{
		yield return NetworkCheck.Check();

		SetDisassembleCoreRequest req = Reef.SetDisassembleCore(item);

		yield return req;

		if (req.isError)
		{
			// The session check runs before the error toast is shown, and the popup stays open.
			yield return SessionCheck.Check(req.response.error);
			Toast.Show(req.displayError, 3f);
			yield break;
		}

		PopupItemResponseReward.ShowPopup(req.response.list, string.Empty, Galrarel.GameString.GetString("msg_disassemble_core"));

		// Refreshes the owning inventory's core list before this popup closes.
		inven.OnClickFilter("core");
		OnClickClose();
	}

	public void OnClickClose()
	{
		LeanTween.cancel(gameObject);
		Destroy(gameObject);
	}

	public override bool IsInited()
	{
		return true;
	}

	public override bool OnEscape()
	{
		OnClickClose();

		return true;
	}
}
