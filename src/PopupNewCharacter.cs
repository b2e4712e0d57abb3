/*
 * Presents a newly obtained character in a preview: Show hides the gacha preview and creates the
 * popup and a NewCharacterPreview, then Init looks up the character, hides the main canvas and
 * pauses background music. Once the preview has built the player, the rarity, stat motion and
 * close button appear. OnClose undoes these steps and raises onClose; while enabled, the popup
 * owns the escape handler and gives the previous one back on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using Galrarel;
using Utility;

public class PopupNewCharacter : MonoBehaviour {
	public UIRarity rare;
	public UICharacterStat stat;
	public UIMotionInterval statMotion;
	public GameObject closeBtn;
	GameObject mainUI = null;

	private NewCharacterPreview preview = null;
	private Player player = null;
	/// <summary>
	/// The preview is asked to build the character only when a preview exists; the callback shows
	/// the rarity and close button that Init hides.
	/// </summary>
	private Character _character;	public Character character {
		get { return _character;  }
		set {
			_character = value;
			if (preview != null && _character != null)
			{
				preview.SetCharacter (character, 
				delegate(Player p) {
					player = p;
					rare.rarity = character.data.rare;
					rare.gameObject.SetActive(true);
					statMotion.Play();
					closeBtn.SetActive(true);
					player.OnClickAction();
				});
			}
		}
	}
	public System.Action onClose = null;
	System.Action prevClose = null;
	
	public static PopupNewCharacter Show(string charNo)
	{
		GachaPreview.SetActive (false);
		PopupNewCharacter prefab = Resources.Load<PopupNewCharacter>("popup new character");
		PopupNewCharacter pop = MonoBehaviour.Instantiate(prefab);
		prefab = null;
		pop.preview = NewCharacterPreview.Show ();
		pop.Init (charNo);

		return pop;
	}

	private void Init(string charNo)
	{
		character = Reef.user.characters [charNo];
		if (character == null) {
			OnClose ();
			return;
		}
		SoundControl.PauseBgm (true);
		mainUI = MainUI.canvas.gameObject;
		if (mainUI != null) {
			mainUI.SetActive(false);
		}
		rare.SetFrameResetSize (true);
		rare.gameObject.SetActive (false);
		stat.SetInfo (character, false);
		closeBtn.SetActive (false);
	}
	
	public void OnClose()
	{
		// Closing, escape included, is ignored until the preview reports loaded.
		if (!preview.isLoaded) {
			return;
		}

		GachaPreview.SetActive (true);

		if (mainUI != null) {
			mainUI.SetActive(true);
		}
		if (preview != null) {
			preview.Close();
			player = null;
			preview = null;
		}
		if(onClose != null) {
			onClose();
		}
		SoundControl.ResumeBgm (true);
		GameObject.Destroy(gameObject);
	}

	void OnEnable() {
		prevClose = MenuClose.GetEscape();
		MenuClose.SetEscape(OnClose);
		SoundControl.PauseBgm (true);
	}
	
	void OnDestroy() {
		MenuClose.SetEscape(prevClose);
		SoundControl.ResumeBgm (true);
	}
}
