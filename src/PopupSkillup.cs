/*
 * Shows a character skill's current and next level and runs a skill upgrade. The popup opens
 * narrow as info, or already wide as the upgrade view when isWide is set. In the narrow view the
 * first press widens it, and later presses send the request when enough of the upgrade item is
 * held. Upgrade data for the current level gives the success rate, gold cost and needed item. The
 * request coroutine checks gold, sends the upgrade, shows the result against the old level,
 * reports successes, calls onOk and destroys the popup.
 */
using UnityEngine;
using TMPro;
using Galrarel;
using UnityEngine.UI;
using System;

[Version("v4")]
public class PopupSkillup : SystemPopup
{
	[Header("[PopupSkillup]")]

	public TextMeshProUGUI title;
	public Action onOk;
	
	Character member;
	CharacterSkill skill;
	SkillUpgradeData upgradeData;

	public UISkillInfo current;
	public UISkillInfo next;
	public TextMeshProUGUI rate;
	public TextMeshProUGUI gold;
	
	public Button enhance;
	public GameObject desc;

	public WideFrame wideFrame;
	public WideFrame wideButton;
    public UIItemDataSlot itemSlot;
    public TextMeshProUGUI itemCnt;
    /// <summary>
    /// Count of the upgrade item held when the popup opened; it is not refreshed later.
    /// </summary>
    int haveCnt = 0;

	public static PopupSkillup Show(Character member, CharacterSkill skill, bool isWide = false)
	{
		PopupSkillup popup = SystemPopup.Show<PopupSkillup>("popup skillup", false);
		popup.Init(member, skill, isWide);
		return popup;
	}
	
	public  override bool IsInited() {return true;}
	
	private void Init(Character member, CharacterSkill skill, bool isWide)
	{
		this.member = member;
		this.skill = skill;
		current.skill = skill;		
		
		enhance.interactable = !skill.isMaxLevel;
		
		if(!skill.isOpen || skill.isMaxLevel)
		{
			enhance.gameObject.SetActive(false);
		}
		
		// At max level the next-level view, rate, cost and item lines are left unset, and
		// upgradeData stays null.
		if(skill.isMaxLevel) {
			return;
		}
		
		next.skill = skill;
        next.slv = skill.level + 1;
		// Data is looked up by the current level, so at level 3 the entry for 3 gives the cost to
		// reach 4.
		upgradeData = skill.upgradeGroupData.Get(skill.level);

        // rate is a fraction shown as a percent, so 0.25 appears as 25.
        rate.text = GameString.GetStringFormat("form_skillup_rate", upgradeData.rate * 100);
        gold.text = string.Format("{0:#,0}", upgradeData.gold);

        itemSlot.data = ItemSheet.sheet.GetItem(upgradeData.item_no);
        Item item = Reef.user.inventory.FindItem(upgradeData.item_no);
        haveCnt = item == null ? 0 : item.cnt;
        itemCnt.text = string.Format("<size=20>{0}</size>/{1}", haveCnt, upgradeData.item_cnt);

        // While narrow, the button is enabled only with enough gold. OpenWideNow then sets it from
        // the max-level check alone.
        if (!wideFrame.isWide)
        {
            enhance.interactable = Reef.user.CheckMoney(MoneyType.GOLD, upgradeData.gold);
        }

        if(isWide) {			
			OpenWideNow();
			title.text = GameString.GetString("label_skillup");
		} else {
			title.text = GameString.GetString("label_skill_info");
		}
	}
	
	public void OnSkillup()
	{
		if(member == null || skill == null) return;
				
		if(skill.isMaxLevel) {
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), GameString.GetString("err_skillup_1"));
			return;
        }

		// On a narrow popup a press only widens it; the gold check and title change run when the
		// widen finishes.
		if(!wideFrame.isWide)
        {
            OpenWide();
        }
        else if(haveCnt >= upgradeData.item_cnt)
        {
			// Disabling the button blocks repeat presses during the request; nothing here turns it
			// back on after a failure.
			enhance.interactable = false;
			CoroutineRunner.Start(SetSkillup(member.charNo, skill.sidx, skill.no));
		}
		else
		{
			Toast.Show(GameString.GetString("label_item_shortage"), 3);
        }
    }
		
	public void OnCancel()
	{
		Destroy(gameObject);
	}
		
	System.Collections.IEnumerator SetSkillup(string char_no, int slot, int snum)
	{	
		yield return NetworkCheck.Check();

		// Gold is checked again after the network check. A shortage ends the coroutine with a
		// fallback that does nothing.
		if(!Reef.user.CheckMoney(MoneyType.GOLD, upgradeData.gold))
		{
			Action fallback = delegate() { 
			};
			SystemLayer.ShowShortage(MoneyType.GOLD, fallback);
			yield break;
        }

        // The level is saved before the request so the result can be shown against the old level.
        int skillLv = skill.level;
		
		SetSkillupRequest req = Reef.SetSkillup(char_no, slot, snum);
		yield return req;
		
		if(req.isError)
		{
            yield return SessionCheck.Check(req.errorCode);
            SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}
		
		// SetSkillupRequest has already set gold from the reply (base_info), so the cost is not
		// taken off again here.

		FloatingSkillUpResult.Show(skill, req.response.up_result, skillLv);

		if(req.response.up_result)
		{
			Reef.user.gameReporter.SetGameReport(GameReportType.SkillUp, 1);
		}
		
		if(onOk != null) {
			onOk();
		}
		Destroy(gameObject);
	}
	
	private void OpenWideNow()
	{
		desc.SetActive(false);
		wideFrame.OpenWideNow();
		wideButton.OpenWideNow();
		current.OpenWideNow();
		next.OpenWideNow();
		enhance.interactable = !skill.isMaxLevel;
	}

	private void OpenWide()
	{
		desc.SetActive(false);
		wideFrame.OpenWide(delegate() {
            enhance.interactable = Reef.user.CheckMoney(MoneyType.GOLD, upgradeData.gold);
            title.text = GameString.GetString("label_skillup");});
		wideButton.OpenWide();		
		current.OpenWide();
		next.OpenWide();
	}
		
	private void CloseWide()
	{
		// Button state is set at once and again when the frame finishes closing, and the
		// description returns at that point.
		wideFrame.CloseWide(delegate() { 
			desc.SetActive(true);
            enhance.interactable = !skill.isMaxLevel;
        });
		wideButton.CloseWide();
		
		current.CloseWide();		
		next.CloseWide();
		enhance.interactable = !skill.isMaxLevel;
	}
	
	public override bool OnEscape ()
	{
		OnCancel();		
		return true;
	}

	public void OnSkillUpSuccessEffect()
	{
		// Shows the floating success or failure result without a level, apart from the request
		// path.
		FloatingSkillUpResult.Show(skill, true);
	}

	public void OnSkillUpFailEffect()
	{
		FloatingSkillUpResult.Show(skill, false);
	}
}
