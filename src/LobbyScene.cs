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
