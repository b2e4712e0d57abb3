using TMPro;
using UnityEngine;

/// <summary>
/// A seat of an expedition party: the party seat with the "out" cover and, when the mission
/// ends, the exp the member earned rising over the portrait.
/// </summary>
public class UIExpeditionPartyMemberSlot : UIPartyMemberSlot
{
	public GameObject outImage;
	public TextMeshProUGUI expText;
	public float rise = 30f;
	public float riseTime = 1f;

	public void AddExp(int exp)
	{
		if (character == null)
			return;
		expText.gameObject.SetActive(true);
		expText.text = string.Format("+{0:#,0}", exp);
		var t = expText.transform;
		Vector3 start = t.localPosition;
		LeanTween.value(expText.gameObject, 0f, rise, riseTime)
			.setOnUpdate(y => t.localPosition = start + new Vector3(0f, y, 0f))
			.setOnComplete(() => {
				t.localPosition = start;
				expText.gameObject.SetActive(false);
			});
	}
}
