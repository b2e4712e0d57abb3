using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a gacha draw gave. Again draws once more with the same gacha (the scene checks the price
/// again); OK closes.
/// </summary>
[Version("v4")]
public class PopupGachaResult : SystemPopup
{
	public UIItemResponseReward reward;

	GachaScene scene;

	public static PopupGachaResult Show(SetBuyGachaItemResponse response, GachaScene scene)
	{
		PopupGachaResult popup = Show<PopupGachaResult>("popup gacha result");
		popup.Init(response.ilist, scene);
		return popup;
	}

	void Init(List<ItemResponse> list, GachaScene scene)
	{
		this.scene = scene;
		reward.i_list = new List<ItemResponse>();
		for (int i = 0; i < list.Count; i++)
			reward.i_list.Add(list[i]);
		reward.UpdateList();
	}

	public void OnClickAgain()
	{
		Destroy(gameObject);
		if (scene != null) scene.ReStartGacha();
	}

	public void OnClickOk()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickOk();
		return true;
	}
}
