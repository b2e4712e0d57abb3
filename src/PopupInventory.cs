/*
 * Main inventory popup with one tab per item category. The tab chooses which list is loaded and
 * which detail module shows the selected item. The list runs in one of two modes. In Select mode a
 * chosen item drives the detail module for use, sell or disassemble. In Check mode ticked items
 * collect in the sell-all module, and the tab buttons are locked until a batch sale finishes or is
 * cancelled. Use, sell-all and disassemble all run as coroutines that check the network, send a
 * request and refresh the list on success.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[Version("v4")]
public class PopupInventory : Popup<PopupInventory>
{
	public TextMeshProUGUI count;
	public UnityEngine.UI.Button[] tgButtons;
	public UIToggleWithNew tgBattle;
	public UIToggleWithNew tgField;
	public UIToggleWithNew tgCore;
	public UIToggleWithNew tgGrow;
	public UIToggleWithNew tgEtc;
	UIToggle m_currentTg;
	/// <summary>
	/// The setter switches the previous toggle off and the new one on, so only one tab looks
	/// selected.
	/// </summary>
	UIToggle currentTg 
    { 
		get
		{
			return m_currentTg; 
		}
		set
		{
			if (m_currentTg != null)
				m_currentTg.isOn = false;
			m_currentTg = value;
			if (m_currentTg != null)
				m_currentTg.isOn = true;
		}
	}

	ModuleItem m_mCurrent;
	/// <summary>
	/// Assigning a module hides the previous one and shows the new one.
	/// </summary>
	public ModuleItem mCurrent { 
		get
		{
			return m_mCurrent;
		}
		set
		{
			if (m_mCurrent != null)
                m_mCurrent.SetActive(false);
			m_mCurrent = value;
			if (m_mCurrent != null)
                m_mCurrent.SetActive(true);
		}
	}
	public ModuleSellAll mSellAll;
	public ModuleItem mItem;
	public ModuleItem mBattle;
	public ModuleItem mField;
	public ModuleItem mCore;
	public UIItemList list;
	public GameObject btnSellAll;
	public GameObject btnCancelSellAll;
	Transform _manager;
	/// <summary>
	/// Found lazily by searching for the object named "manager" on first access, then cached.
	/// </summary>
	public Transform manager
	{
		get
		{
			if (_manager == null)
				_manager = GameObject.Find("manager").transform;
			return _manager;
		}
		set
		{
			_manager = value;
		}
	}

	IScene _scene;
	/// <summary>
	/// Resolved from the manager's components on first use; it stays null when none is found.
	/// </summary>
	IScene scene
	{
		get
		{
			if (_scene == null && manager != null)
				_scene = manager.GetComponent<IScene>();
			return _scene;
		}
		set
		{
			_scene = value;
		}
	}

	public static PopupInventory ShowPopup()
	{
		PopupInventory popup = Popup<PopupInventory>._Show("popup inven");
		return popup;
	}

	/// <summary>
	/// Resets every tab and records whether it has new items. The modules are hidden and the popup
	/// enters Select mode before the "usable" tab is opened as the default. OnCancelSellAll runs
	/// while mCurrent and currentTg are still null, so only its list and button changes take
	/// effect.
	/// </summary>
	void Awake()
	{
		tgBattle.isOn = false;
		tgBattle.isNew = Reef.user.inventory.HaveNewItem(ItemType.BATTLE);
		tgField.isOn = false;
		tgField.isNew = Reef.user.inventory.HaveNewItem(ItemType.FIELD);
		tgCore.isOn = false;
		tgCore.isNew = Reef.user.inventory.HaveNewItem(ItemType.CORE);
		tgGrow.isOn = false;
		tgGrow.isNew = Reef.user.inventory.HaveNewItem(4);
		tgEtc.isOn = false;
		tgEtc.isNew = Reef.user.inventory.HaveNewItem(104);

		mItem.SetActive(false);
		mBattle.SetActive(false);
		mField.SetActive(false);
		mCore.SetActive(false);
		mSellAll.SetActive(false);
		OnCancelSellAll();

		OnClickFilter("usable");
	}

	/// <summary>
	/// Refreshes the weight readout, current weight over the lab's maximum, on every fixed update.
	/// </summary>
	private void FixedUpdate()
	{
		count.text = string.Format("{0} / <size=16>{1}</size>", Reef.user.inventory.weight, Reef.user.lab.maxWeight);
	}

	/// <summary>
	/// New-item markers are cleared only when the popup is destroyed, so they stay visible while it
	/// is open.
	/// </summary>
	protected override void OnCallDestroy()
	{
		base.OnCallDestroy();
		Reef.user.inventory.ClearNewFlag();
	}

	/// <summary>
	/// Reports ready once the item list has finished loading.
	/// </summary>
	public override bool IsInited()
	{
		return list.loaded;
	}

	protected override void OnCallForeground()
	{
		Show();
	}

	protected override void OnCallBackground()
	{
		Hide();
	}

	public void OnClickSortPopup()
	{
		// After a re-sort the first item in the list becomes the selection.
		var popup = PopupInvenSort.ShowPopup(list);
		popup.onSort = () => {
			list.SelectItem(list.GetItem(0));
		};
	}

	/// <summary>
	/// Unknown type strings clear the list and change nothing else. "grow" and "etc" share the
	/// mItem module, and the core tab hides the sell-all button.
	/// </summary>
	public void OnClickFilter(string type)
	{
		list.ClearList();
		switch (type)
		{
			case "usable":
				mCurrent = mField;
				currentTg = tgField;
				list.SetList(ItemType.FIELD);
				btnSellAll.gameObject.SetActive(true);
				break;
			case "core":
				mCurrent = mCore;
				currentTg = tgCore;
				list.SetList(ItemType.CORE);
				btnSellAll.gameObject.SetActive(false);
				break;
			case "battle":
				mCurrent = mBattle;
				currentTg = tgBattle;
				list.SetList(ItemType.BATTLE);
				btnSellAll.gameObject.SetActive(true);
				break;
			case "grow":
				mCurrent = mItem;
				currentTg = tgGrow;
				list.SetList(ItemType.GROWUP);
				btnSellAll.gameObject.SetActive(true);
				break;
			case "etc":
				mCurrent = mItem;
				currentTg = tgEtc;
				// Combines three item types into one tab.
				list.SetList(ItemType.BOX | ItemType.CRAFT | ItemType.ETC);
				btnSellAll.gameObject.SetActive(true);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The sound plays for every selection, but the detail module is fed only in Select mode.
	/// </summary>
	public void OnSelectItem(Item item)
	{
		if (mCurrent == null)
			return;
		Galrarel.SoundControl.PlayFxs("23007");
		if(list.mode == ListMode.Select)
		{
			mCurrent.item = item;	
		}
	}

	/// <summary>
	/// Only sellable items are added to the batch, and only while the list is in Check mode.
	/// </summary>
	public void OnCheckItem(Item item)
	{
		if(list.mode == ListMode.Check&&item.data.canSell)
		{
			mSellAll.AddItem(item);
		}
	}

	public void OnUncheckItem(Item item)
	{
		if(list.mode == ListMode.Check)
		{
			mSellAll.RemoveItem(item);
		}
	}

	//사용(1)
	public void OnClickUseItem()
	{
		// Only ConsumeItem and BoostItem are handled; other item types do nothing.
		Item item = mCurrent.item;
		if (item is ConsumeItem)
		{
			if (!item.data.invenUse)
				return;
				PopupUseItem.ShowPopup(item,this);
		}
		else if(item is BoostItem)
		{
			if (!item.data.invenUse)
				return;
			var boost = item as BoostItem;
			// A boost cannot be used while one of the same kind is active; a warning is shown
			// instead of the use popup.
			if (boost.data.subType == ItemSubType.EXP_RATE)
			{
									if (Reef.user.GetExpBoost() != null)
										{
						SystemLayer.ShowAlarm(Galrarel.GameString.GetString("label_warning"), Galrarel.GameString.GetString("msg_dup_expboost"), null);
						return;
					}
			}
			else if (boost.data.subType == ItemSubType.GOLD_RATE)
			{
				if (Reef.user.GetGoldBoost() != null)
				{
						SystemLayer.ShowAlarm(Galrarel.GameString.GetString("label_warning"), Galrarel.GameString.GetString("msg_dup_goldboost"), null);
						return;
				}
			}
			PopupUseItem.ShowPopup(item,this);
		}
	}

	//사용(최대치)
	public void OnClickUseAllItem()
	{
		// Consumes the item's whole current count in one call and reloads that item type's list on
		// success.
		Item item = mCurrent.item;
		if (item is ConsumeItem)
		{
			if (!item.data.invenUse || !item.data.allUse)
				return;
			Galrarel.CoroutineRunner.Start(ItemConsumer.SetItemConsume(item, item.cnt, (bool r) => {if(r){list.SetList(item.data.type);}}));
		}
	}


	/// <summary>
	/// Counts below 1 are ignored.
	/// </summary>
	public void UseInvenItem(Item item, int cnt)
	{
		if (cnt < 1)
			return;
		Galrarel.CoroutineRunner.Start(UseItem(item,cnt));
		
	}

	/// <summary>
	/// Instant boxes first play the opening effect with scene UI disabled and wait for it to finish
	/// before the item is consumed.
	/// </summary>
	IEnumerator UseItem(Item item,int cnt)
	{
	if (item.data.subType == ItemSubType.INSTANT_BOX)
		{
			if (scene != null)
			{
				scene.DisableUI();
			}

			var openEff = CreateOpeningEffect();
			yield return Galrarel.CoroutineRunner.Start(openEff.BoxOpen(ReefUtil.GetBoxModelIndex(item.data.param.ToString())));

			if (scene != null)
			{
				scene.EnableUI();
			}
			
			Destroy(openEff.gameObject);
		}

		// After a successful use the list is reloaded. If some of the item remains it stays
		// selected; otherwise the first list item takes over.
		Galrarel.CoroutineRunner.Start(ItemConsumer.SetItemConsume(item,cnt, (bool r) => {if(r){
			list.SetList(item.data.type);
			if(item.cnt > 0)
			{
				OnSelectItem(item);
				list.SelectItem(item);
			}
			else
			{
				OnSelectItem(list.GetItem(0));
			}
			}}));
	}

	/// <summary>
	/// Instantiates the "open effect" prefab from Resources; the caller destroys the instance.
	/// </summary>
	UIBoxOpenningEffect CreateOpeningEffect()
	{
		var go = Resources.Load<UIBoxOpenningEffect>("open effect");
		var effect = Instantiate(go);
		go = null;

		return effect;
	}

	//판매(1)
	public void OnClickSellItem()
	{
		if (list.mode != ListMode.Select)
			return;
		if (mCurrent.item == null)
			return;
		PopupSellItem.ShowPopup(mCurrent.item, this);
	}

	//판매(일괄)
	public void OnClickSellAllItem()
	{
		if (list.mode != ListMode.Check)
			return;
		PopupWarningSellAll.ShowPopup(()=> {
			Galrarel.CoroutineRunner.Start(SetItemSellAll(mSellAll.items));
		});
	}


	//일괄판매 세팅
	public void OnClickSellAll()
	{
		mCurrent.SetActive(false);
		mSellAll.SetActive(true);
		mSellAll.Clear();
		list.mode = ListMode.Check;
		btnSellAll.SetActive(false);
		btnCancelSellAll.SetActive(true);
		if (currentTg != null)
		{
			currentTg.isOn = false;
			SetTgButtonsInteractable(false);
		}
	}

	//일괄판매 취소
	public void OnCancelSellAll()
	{
		if (mCurrent != null)
			mCurrent.SetActive(true);
		mSellAll.SetActive(false);
		list.mode = ListMode.Select;
		btnSellAll.SetActive(true);
		btnCancelSellAll.SetActive(false);
		if (currentTg != null)
		{
			currentTg.isOn = true;
			SetTgButtonsInteractable(true);
		}
		list.SelectItem(null);
	}

	/// <summary>
	/// The gold shown is computed locally before the request: items of count 5 at 20 gold and count
	/// 1 at 100 gold give 200. The game report counts batch entries, not total units.
	/// </summary>
	IEnumerator SetItemSellAll(List<Item> items)
	{
		int gold = 0;
		int cnt = items.Count;
		for (int i = 0; i < cnt; i++)
		{
			gold += items[i].cnt * items[i].data.sellGold;
		}

		yield return NetworkCheck.Check();
		var req = Reef.SetItemSellAll(items);
		yield return req;
		if (req.isError)
		{
			yield return SessionCheck.Check(req.response.error);
			Toast.Show(req.displayError, 3f);
			yield break;
		}

		Galrarel.SoundControl.PlayFxs("23006");
		// Waits for the sell-all module's own sequence before the list is refreshed and Select
		// mode is restored.
		yield return mSellAll.SellList();

		Reef.user.gameReporter.SetGameReport(GameReportType.SellItem, cnt);

		list.UpdateList();
		OnCancelSellAll();
		FloatingSellResult.Show(gold, 2f);
	}

	public void OnClickDisassemble()
	{
		if (list.mode != ListMode.Select)
			return;
		if (mCurrent.item == null)
			return;
		SystemLayer.ShowPopup(Galrarel.GameString.GetString("label_remove"), Galrarel.GameString.GetString("desc_disassemble"), () => {
			Galrarel.CoroutineRunner.Start(DisassembleCoroutine());
		});
	}
	/// <summary>
	/// Sends the selected item to be disassembled, then shows the returned rewards and refreshes
	/// the list.
	/// </summary>
	IEnumerator DisassembleCoroutine()
	{
		yield return NetworkCheck.Check();
		var req = Reef.SetDisassembleCore(mCurrent.item);
		yield return req;
		if (req.isError)
		{
			yield return SessionCheck.Check(req.response.error);
			Toast.Show(req.displayError, 3f);
			yield break;
		}
		PopupItemResponseReward.ShowPopup(req.response.list, string.Empty, Galrarel.GameString.GetString("msg_disassemble_core"));
		list.UpdateList();
	}
	
	/// <summary>
	/// Tweens on this object are cancelled before it is destroyed.
	/// </summary>
	public void OnClickClose()
	{
		LeanTween.cancel(gameObject);
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}

	/// <summary>
	/// Sets every tab button's interactable flag to the same value.
	/// </summary>
	public void SetTgButtonsInteractable(bool interactable)
	{
		int cnt = tgButtons.Length;
		for(int i = 0; i < cnt; i++)
		{
			tgButtons[i].interactable = interactable;
		}
	}

	public void OnUnderContruction()
	{
		Toast.Show(Galrarel.GameString.GetString("under_construction"), 3f);
	}
}
