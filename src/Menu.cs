using UnityEngine;

/// <summary>
/// The lobby's bottom menu: its buttons open the menu contents, the option button folds the option
/// menu, and the badges show new items. Static calls go to the live instance and do nothing
/// without one.
/// </summary>
[Version("v4")]
public class Menu : MonoBehaviour
{
	static Menu _me;

	/// <summary>
	/// True while the lobby itself is shown; the mode lobbies (gacha, week, special) clear it.
	/// </summary>
	public static bool isLobby = true;

	public GameObject optMenu;
	public GameObject newInven;
	public GameObject notiOption;

	public static void OffOptMenu()
	{
		if (_me == null || _me.optMenu == null) return;
		_me.optMenu.SetActive(false);
	}

	/// <summary>
	/// The inventory badge is lit while any inventory tab holds a new item.
	/// </summary>
	public static void SetCheckNew()
	{
		if (_me == null || _me.newInven == null || Reef.user == null) return;
		var inven = Reef.user.inventory;
		bool isNew = inven.HaveNewItem(ItemType.BATTLE) || inven.HaveNewItem(ItemType.FIELD)
			|| inven.HaveNewItem(ItemType.CORE) || inven.HaveNewItem(4) || inven.HaveNewItem(104);
		_me.newInven.SetActive(isNew);
	}

	/// <summary>
	/// The option button is marked while notifications are turned off.
	/// </summary>
	public static void SetCheckNoti()
	{
		if (_me == null || _me.notiOption == null) return;
		_me.notiOption.SetActive(!ReefPrefs.enableNoti);
	}

	void OnEnable()
	{
		_me = this;
		SetCheckNew();
		SetCheckNoti();
	}

	void OnDisable()
	{
		if (_me == this) _me = null;
	}

	public void OnClickOptMenu()
	{
		if (optMenu == null) return;
		optMenu.SetActive(!optMenu.activeSelf);
	}

	public void OnClickOption()
	{
		PopupOption.ShowPopup();
	}

	/// <summary>
	/// The inventory button, which the newInven badge marks.
	/// </summary>
	public void OnClickInventory()
	{
		PopupInventory.ShowPopup();
	}

	public void OnClickChat()
	{
		PopupChat.ShowPopup();
	}

	public void OnClickNavigation()
	{
		PopupNavigation.ShowPopup();
	}

	public void OnClickMenu()
	{
		ShowContents(MenuContentsType.Menu);
	}

	public void OnClickBattle()
	{
		ShowContents(MenuContentsType.Battle);
	}

	public void OnClickShop()
	{
		ShowContents(MenuContentsType.Shop);
	}

	public void OnClickEvent()
	{
		ShowContents(MenuContentsType.Event);
	}

	public void OnClickMember()
	{
		ShowContents(MenuContentsType.Member);
	}

	public void OnClickMemberSub()
	{
		PopupMemberSub.ShowPopup();
	}

	public void OnClickRune()
	{
		PopupRuneSub.ShowPopup();
	}

	public void OnClickSoulpiece()
	{
		PopupSoulpieceSub.ShowPopup();
	}

	public void OnClickResearch()
	{
		PopupResearch.ShowPopup();
	}

	void ShowContents(MenuContentsType type)
	{
		Galrarel.SoundControl.PlayFxs("23001", 1f);
		PopupMenuContents.ShowPopup(type);
	}
}
