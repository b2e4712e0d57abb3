using TMPro;
using UnityEngine;

/// <summary>
/// A label whose frame follows the width of its text, e.g. a price: the frame is the text's
/// preferred width plus the padding, and at least minWidth.
/// </summary>
[Version("v4")]
public class ResizeText : MonoBehaviour
{
	public TextMeshProUGUI label;
	public RectTransform frame;
	public float padding = 20f;
	public float minWidth = 0f;

	public string text
	{
		get { return label.text; }
		set
		{
			label.text = value;
			if (frame == null) return;
			Vector2 size = frame.sizeDelta;
			size.x = Mathf.Max(label.preferredWidth + padding, minWidth);
			frame.sizeDelta = size;
		}
	}
}
