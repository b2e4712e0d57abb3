/*
 * Chooses how many time-shortening items to spend on an expedition, shows the time that would
 * remain, and sends the use request. The count is capped both by the items owned and by the number
 * of items needed to cover the time left. FixedUpdate refreshes the time shown on every physics
 * step as the expedition runs down. On success, a sound and a toast play, onSuccess runs and the
 * popup closes. On an error, a toast shows and the popup stays open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;

public class PopupUseShortenItem : SystemPopup {
	public TextMeshProUGUI count, time;
	public Button plus, minus;
	public UISellCountTextEffect countEff;
	public UIItemSlot slot;

	Item item;
	Expedition expedition;
	SecInt _cnt = 0;
	int maxCnt;
	ClockDisplay clockDisplay = new ClockDisplay();

	public int cnt { get { return (int)_cnt; } set { _cnt = value; } }

	public System.Action onSuccess;

	public static PopupUseShortenItem ShowPopup(Item i, Expedition e) {
		var popup = SystemPopup.Show<PopupUseShortenItem>("popup use shorten item");
		popup.Init(i, e);
		return popup;
	}

	void Init(Item i, Expedition e) {
		slot.item = this.item = i;
		this.expedition = e;
		cnt = 1;
		UpdateInfo();
	}

	void UpdateInfo() {
		CalcMaxCnt();
		plus.interactable = cnt < maxCnt;
		minus.interactable = cnt > 1;
		count.text = cnt.ToString();
	}

	/// <summary>
	/// The needed count is rounded up. With 250 time units left and 100 per item, ceil(2.5) gives
	/// 3, which is then limited to the owned count, so the last item may cover more than the time
	/// that remains.
	/// </summary>
	void CalcMaxCnt() {
		maxCnt = Mathf.Min(item.cnt, (int)Mathf.Ceil(((float)expedition.leftTime / (float)item.data.param)));
	}

	public void OnClickPlus() {
		cnt++;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickMinus() {
		cnt--;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickMax() {
		cnt = maxCnt;
		UpdateInfo();
		countEff.OnEffect();
	}

	void SetTime() {
		if(expedition != null)
			time.text = clockDisplay.Set(expedition.leftTime - item.data.param * cnt);
	}

	public void OnClickUse() {
		StartCoroutine(SetUseTimeShortenItem());
	}

	IEnumerator SetUseTimeShortenItem() {
		yield return NetworkCheck.Check();

		SetShortenExpeditionRequest req = Reef.SetUseItemTimeShortenExpedition(item.ii_num, cnt, (int)expedition.expedition_no);
		yield return req;

		if (req.isError) {
			yield return SessionCheck.Check(req.response.error);
			Toast.Show(req.displayError, 3f);
			yield break;
		}
		
		Galrarel.SoundControl.PlayFxs("23009", 1f);
		Toast.Show(Galrarel.GameString.GetString("msg_expedition_timeshorten"), 3f);
		if (onSuccess != null) onSuccess();
		OnClickClose();
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}

	void FixedUpdate() {
		SetTime();
	}
}
