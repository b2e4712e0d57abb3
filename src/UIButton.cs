using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that greys out its graphics while it cannot be pressed.
/// </summary>
public class UIButton : MonoBehaviour
{
	public Button button;
	public Graphic[] graphics;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	public void SetInteractable(bool interactable)
	{
		button.interactable = interactable;
		for (int i = 0; i < graphics.Length; i++)
			graphics[i].color = interactable ? Color.white : disabledColor;
	}
}
