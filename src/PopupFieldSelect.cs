/*
 * Shows the fields of one world and sends the player on to area select, world select or the lobby.
 * Init runs as a coroutine under Locker: it sets the world and current field, clears fields that
 * can be cleared, fades the screen in, opens fields that can be opened so the player sees their
 * slots change, and then checks whether the whole world is now cleared. onCancel and goLobby are
 * passed on to each sub-popup this one opens.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Version("v4")]
public class PopupFieldSelect : Popup<PopupFieldSelect>
{
	public Action	onCancel;		// 필드 선택에서 월드 선택이나 지역 선택으로 넘어갈 경우는 OnClickClose 호출하면 안된다.
	World			world;
	
	public UIWorldButton worldButton;
	
	bool inited = false;
	public UIFieldList fields;
	public Action goLobby;

	/// <summary>
	/// Setting the current field also marks it in the field list.
	/// </summary>
	Field m_current;
	public Field current
	{
		get { return m_current; }
		set
		{
			m_current = value;
			fields.SetCurrentField(value);			
		}
	}
	

	/// <summary>
	/// An unknown world number leads to a null world, and then nothing is shown and null is
	/// returned.
	/// </summary>
	public static PopupFieldSelect Show(string wno)
	{
		return Show(Reef.user.record.GetWorld(wno));
	}

	public static PopupFieldSelect Show(World world)
	{
		if (world == null) return null;
		PopupFieldSelect popup = _Show("popup field select");
		CoroutineRunner.Start(popup.Init(world));
		return popup;
	}

	/// <summary>
	/// Ready only after Init has set the world and the field list reports it has loaded.
	/// </summary>
	public override bool IsInited()
	{
		return inited && fields.loaded;
	}

	/// <summary>
	/// Clearing happens before the fade-in and opening after it, with the lock held the whole time,
	/// so the player sees the open effects but cannot tap in between.
	/// </summary>
	IEnumerator Init(World world)
	{
        Locker.Lock();

        inited = false;
		this.world = world;
		fields.world = world;
		current = Reef.user.record.currentField;
		inited = true;

		yield return new WaitForSeconds(0.5f);
		yield return CheckFieldsAndClear();

		if (worldButton != null) 
		{
			worldButton.UpdateButton();
		}

		ReefScreen.FadeIn();
		
		yield return CheckFieldsAndOpen();
		CheckNewWorld();

        Locker.Release();
    }

	protected override void OnCallForeground()
	{
		base.OnCallForeground();
		// Removes the popup layer cover each time this popup comes back to the front.
		PopupLayer.SetCover(false);
	}

	protected override void OnCallBackground()
	{
		base.OnCallBackground();
	}

	protected override void OnCallDestroy()
	{
		base.OnCallDestroy();
	}

	/// <summary>
	/// Goes through the fields in list order and sends one Clear request at a time for each field
	/// that is not yet cleared but can be; an empty list ends at once.
	/// </summary>
	public IEnumerator CheckFieldsAndClear()
	{
		List<Field> list = Reef.user.record.GetFieldList(this.world.no);
		int cnt = list.Count;
		if (cnt == 0) yield break;

		for (int i = 0; i < cnt; i++)
		{
			if (list[i].isClear == false && list[i].canClear)
			{
				yield return ClearField(list[i]);
			}
		}
	}

	public IEnumerator CheckFieldsAndOpen()
	{
		List<Field> list = Reef.user.record.GetFieldList(this.world.no);
		int cnt = list.Count;
		if (cnt == 0) yield break;

		for (int i = 0; i < cnt; i ++)
		{
			if(list[i].canOpen)
			{
				yield return OpenField(list[i]);
			}
		}
	}

	/// <summary>
	/// An open field leads to area select, a field that can be opened is opened with its effect,
	/// and any other field shows its open limits.
	/// </summary>
	public void OnSelectField(Field field)
	{
		if (field.isOpen)
		{
            current = field;
            ShowAreaSelect();
        }
		else if (field.canOpen)
		{
			CoroutineRunner.Start(SetField(field));
		}
		else
		{
			PopupOpenLimit.Show(field.limits);
		}
    }

	/// <summary>
	/// Destroys the popup first, then calls onCancel if one is set.
	/// </summary>
	public void OnClickClose()
    {
		Destroy(gameObject);
        if (onCancel != null) onCancel();
    }

	public void OnClickWorldSelect()
	{
        ReefScreen.ScreenOut();
		var subpopup = PopupWorldSelect.ShowPopup();
        subpopup.goLobby = goLobby;
        subpopup.onCancel = onCancel;
        CoroutineRunner.Start(DestroyIfLoaded(subpopup));
	}
		
	public void OnClickAreaSelect()
	{
		current = Reef.user.record.currentField;
		ShowAreaSelect();
	}

    public void ShowAreaSelect()
    {
		// Screen Out
		ReefScreen.ScreenOut();
		var subpopup = PopupAreaSelect.Show(current);
		subpopup.goLobby = goLobby;
		subpopup.onCancel = onCancel;
		CoroutineRunner.Start(DestroyIfLoaded(subpopup));
	}

	/// <summary>
	/// Opened by a player tap: plays the list's open effect, waits one second, sends the request,
	/// and after a toast and another second goes to area select. On error an alarm is shown and the
	/// player stays here.
	/// </summary>
	IEnumerator SetField(Field field)
	{
		yield return NetworkCheck.Check();

		// 필드 UI 연출 표시
		fields.OnOpen();

		yield return new WaitForSeconds(1.0f);
		var req = Reef.SetField(field.data.worldNo, field.no, FieldStatus.Open);
		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}
		
		Toast.Show(GameString.GetStringFormat("form_open_field", field.displayName), 3);
		yield return new WaitForSeconds(1.0f);
		current = field;
		ShowAreaSelect();
	}

	/// <summary>
	/// Opened automatically during Init: there is no list effect or toast, just the slot's open
	/// effect, and if the slot is missing the step is skipped.
	/// </summary>
	IEnumerator OpenField(Field field)
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetField(field.data.worldNo, field.no, FieldStatus.Open);
		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}
		UIFieldSlot slot = fields.GetSlot(field.data);
		if(slot == null) yield break;
        yield return slot.SetOpen();
	}

	IEnumerator ClearField(Field field)
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetField(field.data.worldNo, field.no, FieldStatus.Clear);
		yield return req;

		if(req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

        UIFieldSlot slot = fields.GetSlot(field.data);
        if (slot == null) yield break;
        yield return slot.SetClear();
    }

	/// <summary>
	/// Only a world that is open and not yet cleared or perfect is checked. When every field is
	/// clear or perfect the world clear popup is shown, and its OK goes to world select. With an
	/// empty field list both counts are 0, so the popup also shows.
	/// </summary>
	public void CheckNewWorld()
	{
		if (world == null) return;
		if (world.isOpen == false) return;
		if (world.isClearOrPerfect) return;

		List<Field> list = Reef.user.record.GetFieldList(world.no);
		int cnt = list.Count;
		int clr = 0;

		for (int i = 0; i < cnt; i++)
		{
			if (list[i].isClear || list[i].isPerfect)
			{
				clr++;
			}
		}

		if (clr == cnt)
		{
			// 해당월드 최초 클리어
			var pp = PopupWorldClear.ShowPopup(world);
			pp.onOk = OnClickWorldSelect;
		}
	}

    public override bool OnEscape()
    {
        OnClickClose();
        return true;
    }

	/// <summary>
	/// If no lobby callback is set, this just closes the popup.
	/// </summary>
	public void OnClickGoLobby()
	{
        if(goLobby == null)
        {
            OnClickClose();
            return;
        }
        goLobby();
	}
}
