/*
 * Edits the filter and sort of a UIMemberList. Init lights the toggles from the list's current
 * sort, and each selection updates the toggles and pushes the result back through SetFilter or
 * SetSort. Job and element are multi-select groups with an all toggle, while level and rarity are
 * three-way orders given by the sign of an int.
 */
using UnityEngine;

public class PopupMemberSort : SystemPopup
{
	UIMemberList memberList;	
	
	// 정렬 & 필터
	public UIToggle jobAll;
	public UIToggle knight;
	public UIToggle ranger;
	public UIToggle assassin;
	public UIToggle defender;
	public UIToggle magician;

	public UIToggle elemAll;
	public UIToggle water;
	public UIToggle fire;
	public UIToggle wood;
	public UIToggle elemNone;

	public UIToggle levelNo;
	public UIToggle levelUp;
	public UIToggle levelDown;

	public UIToggle rarityNo;
	public UIToggle rarityUp;
	public UIToggle rarityDown;

	//-------------------------------------------------------------------------

	// 보유 캐릭 목록
	public static PopupMemberSort ShowPopup(UIMemberList memberList)
	{
		PopupMemberSort popup = Show<PopupMemberSort>("popup member sort");	
		popup.Init(memberList);
		return popup;
	}

	void Init(UIMemberList memberList)
	{
		this.memberList = memberList;
	
		SetJobToggle(memberList.sort.job);
		SetElemToggle(memberList.sort.element);
		SetLevelToggle(memberList.sort.order2);
		SetRarityToggle(memberList.sort.order1);
	}

	private void SetJobToggle( JobType jobType )
	{
		// All clears the specific toggles and lights only the all toggle; otherwise each job whose
		// bit is in the mask is lit, so a knight and ranger mask lights those two.
		if(jobType == JobType.all) 
		{
			OffJobToggles();
			jobAll.isOn = true;
			return;			
		}

		if((jobType & JobType.knight) != 0) knight.isOn = true;
		if((jobType & JobType.ranger) != 0) ranger.isOn = true;
		if((jobType & JobType.assassin) != 0) assassin.isOn = true;
		if((jobType & JobType.defender) != 0) defender.isOn = true;
		if((jobType & JobType.magician) != 0) magician.isOn = true;
	}

	private void SetElemToggle(Element elem)
	{
		if(elem == Element.ALL)
		{
			OffElemToggles();
			elemAll.isOn = true;
			return;
		}

		if((elem & Element.WATER) != 0) water.isOn = true;
		if((elem & Element.FIRE) != 0) fire.isOn = true;
		if((elem & Element.WOOD) != 0) wood.isOn = true;
		if((elem & Element.NONE) != 0) elemNone.isOn = true;
	}

	private void SetLevelToggle(int order)
	{	
		// The sign picks the toggle: positive lights up, zero lights no-order, negative lights
		// down, so -1 lights levelDown.
		if(order > 0)
		{
			levelNo.isOn = false;
			levelUp.isOn = true;
			levelDown.isOn = false;
		}
		else if(order == 0)
		{
			levelNo.isOn = true;
			levelUp.isOn = false;
			levelDown.isOn = false;
		}
		else
		{
			levelNo.isOn = false;
			levelUp.isOn = false;
			levelDown.isOn = true;
		}
	}

	private void SetRarityToggle(int order)
	{
		if(order > 0)
		{
			rarityNo.isOn = false;
			rarityUp.isOn = true;
			rarityDown.isOn = false;
		}
		else if(order == 0)
		{
			rarityNo.isOn = true;
			rarityUp.isOn = false;
			rarityDown.isOn = false;
		}
		else
		{
			rarityNo.isOn = false;
			rarityUp.isOn = false;
			rarityDown.isOn = true;
		}
	}

	//-------------------------------------------------------------------------

	public void OnJobSelect(int job)
	{
		const bool toggle = true;
		switch((JobType)job)
		{
		// Choosing all resets the group and clears the job filter at once, skipping the mask
		// rebuild below.
		case JobType.all:
			jobAll.isOn = true;
			OffJobToggles();
			memberList.SetFilter( JobType.all );
			return;
		case JobType.knight:	 
			// A click that would turn off the only lit toggle is ignored, so the last lit one
			// cannot be cleared this way; the count includes the all toggle.
			if(CountOnToggleJob() <= 1 && knight.isOn)
				return;
			knight.isOn^=toggle;
			break;
		case JobType.ranger:	
			if(CountOnToggleJob() <= 1 && ranger.isOn)
				return;
			ranger.isOn^=toggle;
			break;
		case JobType.assassin:	
			if(CountOnToggleJob() <= 1 && assassin.isOn)
				return;
			assassin.isOn^=toggle;
			break;
		case JobType.defender: 
			if(CountOnToggleJob() <= 1 && defender.isOn)
				return;
			defender.isOn^=toggle;
			break;
		case JobType.magician: 
			if(CountOnToggleJob() <= 1 && magician.isOn)
				return;
			magician.isOn^=toggle;
			break;
		// An unknown value only logs, and the filter is still rebuilt from the toggles as they
		// stand.
		default:
			Debug.LogError("Sort Jobtype Error!!!");
			break;
		}

		// With only jobAll lit, clicking knight passes the check (count 1, knight off), lights
		// knight, then jobAll is cleared and the filter becomes knight alone.
		JobType current = JobType.none;
		jobAll.isOn = false;
		if(knight.isOn) current |= JobType.knight;
		if(ranger.isOn) current |= JobType.ranger;
		if(assassin.isOn) current |= JobType.assassin;
		if(defender.isOn) current |= JobType.defender;
		if(magician.isOn) current |= JobType.magician;

		// When the picked jobs add up to JobType.all, the group collapses back to the single all
		// toggle.
		if(current == JobType.all)
		{
			jobAll.isOn = true;
			OffJobToggles();
		}

		memberList.SetFilter( current );
	}

	private int CountOnToggleJob()
	{
		int cnt = 0;
		if(jobAll.isOn) ++cnt;
		if(knight.isOn) ++cnt;
		if(ranger.isOn) ++cnt;
		if(assassin.isOn) ++cnt;
		if(defender.isOn) ++cnt;
		if(magician.isOn) ++cnt;
		return cnt;
	}

	/// <summary>
	/// Follows the same rules as OnJobSelect, building the mask from 0 and collapsing to ALL when
	/// it equals Element.ALL.
	/// </summary>
	public void OnElemSelect(int elem)
	{
		const bool toggle = true;
		switch((Element)elem)
		{
		case Element.ALL:
			elemAll.isOn = true;
			OffElemToggles();
			memberList.SetFilter(Element.ALL);
			return;
		case Element.FIRE:		
			if(CountOnToggleElem() <= 1 && fire.isOn)
				return;
			fire.isOn^=toggle;
			break;
		case Element.WATER:		
			if(CountOnToggleElem() <= 1 && water.isOn)
				return;
			water.isOn^=toggle;
			break;
		case Element.WOOD:		
			if(CountOnToggleElem() <= 1 && wood.isOn)
				return;
			wood.isOn^=toggle;
			break;
		case Element.NONE:		
			if(CountOnToggleElem() <= 1 && elemNone.isOn)
				return;
			elemNone.isOn^=toggle;
			break;
		default:
			Debug.LogError("Sort ElementType Error!!!");
			break;
		}

		Element current = 0;
		elemAll.isOn = false;
		if(water.isOn) current |= Element.WATER;
		if(fire.isOn) current |= Element.FIRE;
		if(wood.isOn) current |= Element.WOOD;
		if(elemNone.isOn) current |= Element.NONE;

		if(current == Element.ALL)
		{
			elemAll.isOn = true;
			OffElemToggles();
		}

		memberList.SetFilter( current );
	}

	private int CountOnToggleElem()
	{
		int cnt = 0;
		if(elemAll.isOn) ++cnt;
		if(fire.isOn) ++cnt;
		if(wood.isOn) ++cnt;
		if(elemNone.isOn) ++cnt;
		if(water.isOn) ++cnt;
		return cnt;
	}

	private void OffJobToggles()
	{
		knight.isOn = false;
		ranger.isOn = false;
		assassin.isOn = false;
		defender.isOn = false;
		magician.isOn = false;
	}

	private void OffElemToggles()
	{
		water.isOn = false;
		fire.isOn = false;
		wood.isOn = false;
		elemNone.isOn = false;
	}

	public void OnLevelSelect(int level)
	{
		SetLevelToggle(level);
		// Only the level order changes; the rarity order passes through from the current sort as
		// order1.
		memberList.SetSort( memberList.sort.order1, level );
	}

	public void OnRaritySelect(int rarity)
	{
		SetRarityToggle(rarity);
		// Rarity goes in as order1 and the current level order is kept.
		memberList.SetSort( rarity, memberList.sort.order2 );
	}

	// 닫기
	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	//-------------------------------------------------------------------------

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
