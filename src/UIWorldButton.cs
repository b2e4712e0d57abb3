using TMPro;
using UnityEngine;

/// <summary>
/// The button back to the world select: the current world's name, with a mark while another
/// world can be opened.
/// </summary>
public class UIWorldButton : MonoBehaviour
{
	public TextMeshProUGUI worldName;
	public GameObject newMark;

	public void UpdateButton()
	{
		World current = Reef.user.record.currentWorld;
		worldName.text = current == null ? string.Empty : current.displayName;
		newMark.SetActive(Reef.user.record.GetWorldList().Exists(w => w.canOpen));
	}
}
