using System.Collections;
using UnityEngine;

using Galrarel;

/// <summary>
/// Scene "02 lobby": the lobby menus (lobbyUI) over the party's heroes, whom LobbyCharacterViewer
/// shows; a tapped hero's info replaces the menus until the camera moves back.
/// </summary>
[Version("v4")]
public class LobbyScene : MonoBehaviour, IScene
{
	public GameObject lobbyUI;
	public GameObject characterInfo;
	public LobbyCharacterViewer viewer;

	public UIPlayer focused { get; private set; }

	void Start()
	{
		HideCharacterInfo();
		SeatParty();
		ReefScreen.FadeIn();
		CoroutineRunner.Start(this, Greet());
	}

	/// <summary>
	/// On entering: every achievement (0 for all), which AchieveManager counts on; the day's login stamp, once
	/// (loginStampDay stays 0 until it is stamped), shown with its reward; then the notice list, once, when there are
	/// notices. The mail comes from the scene's PostChecker.
	/// </summary>
	IEnumerator Greet()
	{
		yield return Reef.GetAchieveInfo(0, 0, 0);
		if (Reef.user.loginStampDay == 0) {
			var stamp = Reef.SetLoginStamp();
			yield return stamp;
			if (!stamp.isError)
				PopupLoginStamp.ShowPopup(Reef.user.loginStampDay, true);
		}
		if (!NoticeManager.showNoti && Reef.user.noticeMgr.IsNotiExist())
			PopupNoticeList.ShowPopup();
	}

	/// <summary>
	/// Each hero of the main party stands on the viewer's seat of its slot, as the UIPlayer a tap
	/// picks out (the seat's direct child, with the model's Player on it).
	/// </summary>
	void SeatParty()
	{
		Party party = Reef.user.parties.mainParty;
		for (int i = 0; i < viewer.seats.Length; i++)
		{
			Transform seat = viewer.seats[i];
			if (party[i] != null)
				CoroutineRunner.Start(this, ReefUtil.LoadCharacter<Player>(party[i], p => {
					p.transform.SetParent(seat, false);
					p.gameObject.AddComponent<UIPlayer>();
				}));
		}
	}

	/// <summary>
	/// The bottom menu is a PopupMenuContents while it is open.
	/// </summary>
	public bool IsBottomMenuOn()
	{
		return FindObjectOfType<PopupMenuContents>() != null;
	}

	public void ShowCharacterInfo(UIPlayer player)
	{
		focused = player;
		characterInfo.SetActive(true);
	}

	public void HideCharacterInfo()
	{
		focused = null;
		characterInfo.SetActive(false);
	}

	/// <summary>
	/// The heroes, for views that cover the lobby (e.g. a box opening).
	/// </summary>
	public void Enable()
	{
		viewer.SetActiveAllCharacters(true);
	}

	public void Disable()
	{
		viewer.SetActiveAllCharacters(false);
	}

	public void EnableUI()
	{
		lobbyUI.SetActive(true);
	}

	public void DisableUI()
	{
		lobbyUI.SetActive(false);
	}
}
