using UnityEngine;

/// <summary>
/// Scene "03.1 area select", where a played area returns: the story map opens on its current
/// world (its popups sync the clears and opens the play brought), and the player picks the next
/// area or goes back to the lobby.
/// </summary>
[Version("v4")]
public class AreaSelectScene : MonoBehaviour
{
	void Start()
	{
		var popup = PopupWorldSelect.ShowPopup();
		popup.goLobby = GoLobby;
		popup.onCancel = GoLobby;
	}

	void GoLobby()
	{
		SceneUtility.LoadScene(ReefScene.NEWCHAR, true);
	}
}
