using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The result shown after a growth, enhance or core mix: the kind's banner and the hero's level
/// and power before (taken by SetResultStat when the request goes out) and after. It stays up for
/// time seconds, then calls back.
/// </summary>
public class UIResultEffect : MonoBehaviour
{
	public GameObject[] banners;
	public TextMeshProUGUI level;
	public TextMeshProUGUI power;
	public float time = 2f;

	string charNo;
	int beforeLevel;
	int beforePower;

	public void SetResultStat(ResultEffectType type, ModuleCharacter m)
	{
		Character c = m.selectedChar;
		charNo = c.charNo;
		beforeLevel = c.level;
		beforePower = c.GetPower();
	}

	/// <summary>
	/// The preview keeps showing the hero behind the result.
	/// </summary>
	public void StartResultEffect(ResultEffectType type, Preview preview, Action onEnd)
	{
		for (int i = 0; i < banners.Length; i++)
			banners[i].SetActive(i == (int)type);
		Character c = charNo == null ? null : Reef.user.characters[charNo];
		if (c != null)
		{
			level.text = string.Format("Lv.{0} > Lv.{1}", beforeLevel, c.level);
			power.text = string.Format("{0:#,0} > {1:#,0}", beforePower, c.GetPower());
		}
		LeanTween.value(gameObject, 0f, 1f, time).setOnComplete(() => {
			if (onEnd != null) onEnd();
		});
	}
}
