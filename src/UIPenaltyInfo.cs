using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The penalty a floor puts on the party: its name and description, or nothing when there is
/// none.
/// </summary>
public class UIPenaltyInfo : MonoBehaviour
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI desc;

	public void UpdatePenalty(PenaltyData penalty)
	{
		gameObject.SetActive(penalty != null);
		if (penalty == null)
			return;
		title.text = GameString.GetName("penalty", (int)penalty.type);
		desc.text = string.Format(GameString.GetDesc("penalty", (int)penalty.type), penalty.val * 100f, penalty.turn);
	}
}
