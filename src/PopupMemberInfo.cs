/*
 * Shows one character's detail popup with tabbed modules and a preview. Show hides the calling
 * popup, sets the character and opens the stat tab, and OnCallDestroy shows the caller again and
 * closes the preview. OnClickSelector swaps the active module and toggle as a pair, then decides
 * whether the preview is visible. OnResultEffect and EndResultEffect bracket a result animation,
 * hiding the tab panels and blocking Escape until it ends.
 */
using UnityEngine;
using Galrarel;
using System;

[Version("v4")]
public class PopupMemberInfo : Popup<PopupMemberInfo>
{
	Character m_character;

	public Character character
	{
		get { return m_character; }
		set
		{
			m_character = value;

			// The preview is rebuilt only once one exists, and the player it builds is kept
			// through the callback.
			if( preview != null && m_character != null )
				preview.SetCharacter(character, p =>
				{
					player = p;
				} );
		}
	}

	public UIToggle tgStat;			//능력치
	public UIToggle tgGrow;			//성장
	public UIToggle tgRune;			//각성
	public UIToggle tgRankup;		//초월
	public UIToggle tgMix;			//코어융합
	public UIToggle tgSkill;		//스킬

	UIToggle currentTg;

	UIToggle CurrentTg {
		get { return this.currentTg; }
		set
		{
			// Turning the old toggle off before the new one on keeps at most one tab lit;
			// CurrentModule swaps module objects the same way.
			if(this.currentTg != null)
				this.currentTg.isOn = false;

			this.currentTg = value;

			if(this.currentTg != null)
				this.currentTg.isOn = true;			
		}
	}

	public ModuleStat		mStat;
	public ModuleGrow		mGrow;
	public ModuleSkill		mSkill;
	public ModuleCharacter	mRune;
	public ModuleCharacter	mRankup;
	public ModuleCharacter	mMix;

	ModuleCharacter currentModule;

	public ModuleCharacter CurrentModule {
		get { return this.currentModule; }
		set
		{
			if(this.currentModule != null)
				this.currentModule.SetActive(false);

			this.currentModule = value;

			if(this.currentModule != null)
				this.currentModule.SetActive(true);			
		}
	}

	public GameObject selector;
	public GameObject panel;

	PopupBase caller;

	Preview preview;
	[HideInInspector]
	public Player player;
	[HideInInspector]
	public bool canEscape = true;

	public System.Action onOk;
	
	public IScene scene;

	public static PopupMemberInfo Show(PopupBase caller, IScene scene, Character character)
	{
		PopupMemberInfo popup = _Show("popup member info", true);
		popup.Init(caller, character, scene);
		return popup;
	}

	/// <summary>
	/// This overload leaves caller and scene untouched and only switches the character and reopens
	/// the stat tab.
	/// </summary>
	public void Init(Character c)
	{
		this.character = c;
		OnClickSelector("stat");
	}

	public override void OnPreview()
	{
		preview = Preview.Show();
	}
	
	void Awake()
	{
		if( character != null )
			preview.SetCharacter(character, p => { player = p; } );
	}

	void OnEnable()
	{
		CheckNotice();
	}

	// 초기화 완료여부
	public override bool IsInited()
	{
		return true;
	}

	void Init(PopupBase caller, Character c, IScene scene)
	{
		this.caller = caller;
		if(this.caller != null)
			this.caller.SetActive(false);

		this.character = c;
		this.scene = scene;

		OnClickSelector("stat");
	}

	//초월/융합/해금 노티처리
	void CheckNotice()
	{
		// Each module gets the character as selectedChar before its check runs, and its notice
		// object is shown only when the check passes.
		if(character == null)
			return;

		ModuleRankUp mRank = mRankup as ModuleRankUp;
		mRank.selectedChar = character;

		if(mRank != null && mRank.CanEnhanceUp())
		{
			this.rankUpNotice.gameObject.SetActive(true);
		}
		else
		{
			this.rankUpNotice.gameObject.SetActive(false);
		}

		ModuleMix mMix = this.mMix as ModuleMix;
		mMix.selectedChar = character;
		
		if(mMix != null && mMix.CanCoreMix())
		{
			this.coreMixNotice.gameObject.SetActive(true);
		}
		else
		{
			this.coreMixNotice.gameObject.SetActive(false);
		}
	}

	protected override void OnCallForeground()
	{
		preview.type = PreviewType.Member;
		CheckPreviewMode();

		PopupLayer.SetCover(false);

		Show();
	}

	protected override void OnCallBackground()
	{
		preview.mode = PreviewMode.Hide;

		Hide();
	}

	protected override void OnCallDestroy()
	{
		if(this.caller != null)
			this.caller.SetActive(true);

		if( this.preview != null )
		{
			Preview.Close();

			player = null;
			preview = null;
		}

		Reef.user.runes.ClearNewFlag();
	}

	public void OnClickSelector(string selector)
	{
		if(character == null)
			return;

		switch(selector)
		{
		case "stat":
			CurrentModule = this.mStat;
			CurrentTg = this.tgStat;
			break;
		case "skill":
			CurrentModule = this.mSkill;
			CurrentTg = this.tgSkill;
			break;
		case "grow":
			CurrentModule = this.mGrow;
			CurrentTg = this.tgGrow;
			break;
		case "rankup":
			CurrentModule = this.mRankup;
			CurrentTg = this.tgRankup;
			break;
		case "mix":
			CurrentModule = this.mMix;
			CurrentTg = this.tgMix;
			break;
		case "rune":
			CurrentModule = this.mRune;
			CurrentTg = this.tgRune;
			break;
		// An unknown key falls back to the stat tab by recursing, and the lines after the switch
		// then set selectedChar and the preview mode a second time.
		default:
			OnClickSelector("stat");
			break;
		}

		CurrentModule.selectedChar = character;
		CheckPreviewMode();
	}

	private void CheckPreviewMode()
	{
		if(preview == null)
			return;

		// The preview is visible for the stat, rank-up and rune tabs and hidden for skill, grow
		// and mix.
		if(CurrentModule == mStat || CurrentModule == mRankup || CurrentModule == mRune)
		{
			preview.mode = PreviewMode.Show;
		}
		else
		{
			preview.mode = PreviewMode.Hide;
		}
	}

	public void SetActivePreview(bool isActive)
	{
		preview.gameObject.SetActive(isActive);
	}

	// 캐릭터 정보 갱신
	public void RenewCharacter()
	{
		// Reloads the character by charNo from the user's roster, which rebuilds the preview
		// through the setter; ResetCharacter does the same after clearing player.
		this.character = Reef.user.characters[this.character.charNo];
	}

	// 닫기
	public void OnClickClose()
	{
		canEscape = true;
		Destroy(gameObject);
	}

	public UIResultEffect	result;
	public GameObject		rankUpNotice;
	public GameObject		coreMixNotice;

	public void SetResultStat( ResultEffectType type, ModuleCharacter m )
	{
		result.SetResultStat(type, m);
	}

	public void OnResultEffect( ResultEffectType type, Action callback = null )
	{
		canEscape = false;
		SetSelectorPanelActive(false);
		result.gameObject.SetActive(true);
		MainUI.DisableTopLayer();

		// The panels and Escape are restored before the given callback runs.
		result.StartResultEffect(type, this.preview, () =>
		{
			EndResultEffect();
			
			if(callback != null)
				callback();
		});
	}

	public void EndResultEffect()
	{
		result.gameObject.SetActive(false);
		SetSelectorPanelActive(true);
		MainUI.EnableTopLayer();
		CheckNotice();
		CheckPreviewMode();
		canEscape = true;
	}

	void SetSelectorPanelActive(bool isActive)
	{
		selector.SetActive(isActive);
		panel.SetActive(isActive);
	}

	/// <summary>
	/// Always reports Escape as handled, so during a result effect the key is swallowed instead of
	/// reaching another popup; when closing, a hidden top layer is shown again first.
	/// </summary>
	public override bool OnEscape()
	{
		if(canEscape)
		{
			if(MainUI.IsActiveTopLayer == false)
			{
				MainUI.EnableTopLayer();
			}
			OnClickClose();
		}

		return true;
	}

	public void ResetCharacter()
	{
		player = null;
		this.character = Reef.user.characters[this.character.charNo];
	}
}
