/*
 * Shows a popup with a localized title and a body text loaded from a Resources text asset; the
 * asset path is terms/kr/ plus the file name for Korean and terms/jp/ plus the file name for any
 * other language. Closing or escape destroys the popup.
 */
using UnityEngine;
using TMPro;

public class PopupTerms : SystemPopup {
	public TextMeshProUGUI title, text;

	public static PopupTerms ShowPopup(string title, string fileName) {
		var popup = SystemPopup.Show<PopupTerms>("popup terms");
		popup.Init(title, fileName);
		return popup;
	}

	void Init(string title, string fileName) {
		this.title.text = Galrarel.GameString.GetString(title);
		
		var path = "terms/";
		if (ReefPrefs.language == SystemLanguage.Korean) path += "kr/";
		else path += "jp/";

		var textAsset = Resources.Load<TextAsset>(path+fileName);
		this.text.text = textAsset.text;
	}
	
	public void OnClickClose() {
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
