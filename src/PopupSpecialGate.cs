/*
 * Shows a special dungeon's details in three tabs (party, monster and item) and calls onEnter when
 * the player enters. Init stores the dungeon data and monster group, opens the tab set in
 * startTab, and sets the canvas alpha to 0. Each tab change turns on one toggle and one content
 * panel, and gives that panel the dungeon data, or the monster group for the monster tab.
 */
using UnityEngine;
using System;
using Galrarel;
using TMPro;

[Version("v4")]
public class PopupSpecialGate : SystemPopup
{
	public enum TabIndex
	{
		Party,
		Monster,
		Item,
	}
	
	public UIToggle tabParty;
	public UIToggle tabMonster;
	public UIToggle tabItem;
	public TabIndex startTab;

	public TextMeshProUGUI needTicket;
	
	UISpecialContents currentContents;
	public UISpecialContents cParty;
	public UISpecialContents cMonster;
	public UISpecialContents cItem;
	
	public Action onEnter;
	
	SpecialDungeonData data;
	SpecialMonGroup monGroup;
	
	public static PopupSpecialGate ShowPopup(SpecialDungeonData data, SpecialMonGroup monGroup)
	{
		PopupSpecialGate gate = SystemPopup.Show<PopupSpecialGate>("popup special gate", false);
		gate.Init(data, monGroup);
		return gate;
	}

	public void Init(SpecialDungeonData data, SpecialMonGroup monGroup)
	{
		this.data = data;
		this.monGroup = monGroup;

		InitTab(startTab);

		canvas.alpha = 0;
	}

	private void InitTab(TabIndex ti)
	{
		tabParty.isOn = TabIndex.Party == ti;
		tabMonster.isOn = TabIndex.Monster == ti;
		tabItem.isOn = TabIndex.Item == ti;
		
		SetContents(ti);
	}
	
	public void OnSelectTab(int ti)
	{
		// The UI int maps to TabIndex by order: 0 is party, 1 is monster and 2 is item. Any other
		// value turns off every toggle and panel.
		InitTab((TabIndex)ti);
	}
	
	private void SetContents(TabIndex ti)
	{		
		cParty.SetActive(TabIndex.Party == ti);
		cMonster.SetActive(TabIndex.Monster == ti);
		cItem.SetActive(TabIndex.Item == ti);
		
		switch(ti)
		{
		case TabIndex.Party:
			currentContents = cParty;
			currentContents.data = data;
			break;
		case TabIndex.Monster:
			currentContents = cMonster;
			currentContents.group = monGroup;
			break;
		case TabIndex.Item:
			currentContents = cItem;
			currentContents.data = data;
			break;
		default:
			break;
		}		
	}
	
	public void OnClickEnter()
	{		 
		// Entering leaves this popup open.
		if(onEnter != null)
		{			
			onEnter();
		}
	}
	
	public void OnClickCancel()
	{
		Destroy(gameObject);
	}
	
	public override bool OnEscape ()
	{
		OnClickCancel();
		return true;
	}
}
