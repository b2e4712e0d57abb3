/*
 * Shows the name and icon of one reward item. Closing or escape runs onClose, then has the
 * inventory use its base money items, then destroys the popup.
 */
using UnityEngine;
using TMPro;

public class PopupTutorialReward : SystemPopup {
	public UIItemDataSlot icon;
	public TextMeshProUGUI itemName;
	public System.Action onClose;

	public static PopupTutorialReward ShowPopup(ItemData data) {
		var popup = SystemPopup.Show<PopupTutorialReward>("popup tutorial reward", true);
		popup.Init(data);
		return popup;
	}

	void Init(ItemData data) {
		itemName.text = data.displayName;
		icon.GetIcon(data.icon);
	}

	public void OnClickClose() {
		if (onClose != null) onClose();
		Reef.user.inventory.UseBaseMoneyItems();
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
