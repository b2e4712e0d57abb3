/*
 * Tutorial speech bubble that loads its text from the current tutorial step each time it is
 * enabled. The frame is sized to fit the text, with padding and a minimum size.
 */
using Galrarel;
using TMPro;
using UnityEngine;

public class TutorialMessage : MonoBehaviour
{
	public TextMeshProUGUI text;
	public RectTransform frame;
	public Vector2 extra = new Vector2(100, 100);

	public Vector2 minSize = new Vector2(269, 150);

	public string message {
		get {
			return text.text;
		}
		set {
			text.text = value;
			// The measured text size plus padding is clamped to at least 269x150. For example,
			// text measuring 100x20 gives 200x120, which becomes 269x150.
			var size = new Vector2(text.preferredWidth, text.preferredHeight) + extra;
			size.x = Mathf.Max(size.x, minSize.x);
			size.y = Mathf.Max(size.y, minSize.y);
			frame.sizeDelta = size;
		}
	}

	void OnEnable()
	{
		// The key uses the tutorial number plus one and the progress. For example, tutorial_no 0
		// with progress 2 gives "msg_tutorial_1_2".
		message = GameString.GetString("msg_tutorial_" + (Reef.user.tutorialMgr.tutorial_no +1) + "_" + Reef.user.tutorialMgr.tutorial_progress);
	}
}
