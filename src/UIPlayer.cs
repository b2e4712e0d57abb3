using UnityEngine;

/// <summary>
/// A hero standing in the lobby, which a tap picks out (LobbyCharacterViewer finds it by a ray):
/// the tap makes the hero's model play its action.
/// </summary>
public class UIPlayer : MonoBehaviour
{
	public void OnClickAction()
	{
		var player = GetComponentInChildren<Player>();
		if (player != null)
			player.OnClickAction();
	}
}
