using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// Shows the game tips (strings tip_1, tip_2, ...) one after another while the patch runs, a new
/// one every interval seconds, starting from a random one.
/// </summary>
[Version("v4")]
public class TipManager : MonoBehaviour
{
	public TextMeshProUGUI text;
	public float interval = 5f;

	int count;
	int index;
	float time;

	void OnEnable()
	{
		count = 0;
		while (GameString.HasString("tip_" + (count + 1)))
			count++;
		index = (count > 0) ? Random.Range(0, count) : 0;
		time = 0f;
		ShowTip();
	}

	void Update()
	{
		time += Time.deltaTime;
		if (time < interval) return;
		time = 0f;
		index++;
		ShowTip();
	}

	void ShowTip()
	{
		if (count == 0 || text == null) return;
		text.text = GameString.GetString("tip_" + (index % count + 1));
	}
}
