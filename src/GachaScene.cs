/*
 * Runs the gacha screen. Start fetches the shop list, the featured characters and the description
 * images one after another; if any request fails it shows a toast, fades in and stops there.
 * Otherwise it merges the three per gacha_id into gachaList and selects a default entry. A
 * purchase runs StartGacha or ReStartGacha (affordability checks), then DropBox (box and effect
 * animation), then CheckAnimationEnd (wait or skip, white-out), then GetGachaResult (server
 * purchase, money deduction, result popup). The static canEscape blocks Escape while loading and
 * during the box animation, and GoLobby leaves the scene.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Galrarel;
using Protocols;

[Version("v4")]
public class GachaScene : MonoBehaviour
{
	public GameObject baseLayer;
    public UIGachaInfo info;
    
    public GachaCamera _camera;
    public GachaBox[] boxes;
    public GameObject openEff;
    public GameObject[] effects;
    public UIGachaItemList gachaList;
    public UIGachaItem gachaItem;
    public GameObject skipBtn;
    bool isSkip;

    /// <summary>
    /// Default indices into boxes and effects. StartGacha overwrites them, and DropBox reads them.
    /// </summary>
    public int boxIdx=6;
    public int effIdx=2;
	public float whiteTime=1f;
    /// <summary>
    /// Static, so its value is shared across instances. Start clears it, and it is set back to true
    /// once the requests finish or fail.
    /// </summary>
    public static bool canEscape=true;

    void Awake()
    {
        if (ReefScene.OnAwake() == false)
            return;
    }

    IEnumerator Start()
	{
		canEscape=false;
		
		{
			yield return NetworkCheck.Check();

			GetGShopInfoRequest req = Reef.GetGShopInfo();
			yield return req;
			if( req.isError )
			{
				yield return SessionCheck.Check(req.response.error);
				Toast.Show(req.displayError,3f);
				canEscape=true;
				yield return ReefScreen.FadeIn(null);
				yield break;
			}
			
			// The tutorial locker is turned on here and turned off in GoLobby, or when a request below fails.
			Reef.user.tutorialMgr.SetActiveLocker(true);
			GetGachaCharRequest charReq = Reef.GetGachaCharacter(-1);
			yield return charReq;
			if( charReq.isError )
			{
				yield return SessionCheck.Check(charReq.response.error);
				Toast.Show(charReq.displayError,3f);
				canEscape=true;
				Reef.user.tutorialMgr.SetActiveLocker(false);
				yield return ReefScreen.FadeIn(null);
				yield break;
			}

			// 가챠 설명 이미지 가져옴
			GetGachaDescRequest descReq = Reef.GetGachaDesc(-1);
			yield return descReq;
			if( descReq.isError )
			{
				yield return SessionCheck.Check(descReq.response.error);
				Toast.Show(descReq.displayError,3f);
				canEscape=true;
				Reef.user.tutorialMgr.SetActiveLocker(false);
				yield return ReefScreen.FadeIn(null);
				yield break;
			}

			canEscape=true;

			// For each distinct shop gacha_id, collects every matching char_no in response order.
			// Repeated shop rows are skipped by ContainsKey. For example, shop ids [3,3,5] with
			// character rows (3,a),(5,b),(3,c) give {3:[a,c], 5:[b]}.
			Dictionary<int,List<string>> dicChar = new Dictionary<int, List<string>>();
			int cnt = req.response.list.Count;
			for(int i=0; i<cnt; i++)
			{
				if (dicChar.ContainsKey(req.response.list[i].gacha_id) )
					continue;

				List<string> listStr = new List<string>();
				int cnt2 = charReq.response.list.Count;
				for( int j=0; j<cnt2; j++ )
				{
					if(req.response.list[i].gacha_id == charReq.response.list[j].gacha_id)
						listStr.Add(charReq.response.list[j].char_no);
				}

				dicChar.Add(req.response.list[i].gacha_id, listStr);
			}

			// Only the first description row per id is kept, because of the break. Ids with no row
			// get no entry.
			Dictionary<int,string> dicDesc = new Dictionary<int, string>();
			for (int i = 0; i < cnt; i++)
			{
				if (dicDesc.ContainsKey(req.response.list[i].gacha_id))
					continue;
				
				int cnt2 = descReq.response.list.Count;
				for(int j=0; j<cnt2; j++)
				{
					if(req.response.list[i].gacha_id == descReq.response.list[j].gacha_id)
					{
						dicDesc.Add( req.response.list[i].gacha_id, descReq.response.list[j].desc_img );
						break;
					}
				}
			}
			
			for(int i=0; i<cnt; i++)
			{
				int gachaNo = req.response.list[i].gacha_id;
				string descImg;
				// A missing description leaves descImg null. dicChar holds a list, possibly empty,
				// for every shop id, so the indexer cannot miss. Repeated shop rows are each
				// passed to AddResponse.
				dicDesc.TryGetValue(gachaNo, out descImg);
				gachaList.AddResponse( req.response.list[i],dicChar[gachaNo],descImg );
			}
			gachaList.SortGachaList();
			
			OnSelectGacha(gachaList.GetDefaultItem());
		}

		Menu.isLobby = false;
        // Close or escape from the menu returns to the lobby.
        MenuClose.SetEscape(()=>
            {
                GoLobby();
            });

        yield return ReefScreen.FadeIn(null);

        Reef.user.achieveMgr.Notify();
    }

    void Update()
    {
        // Escape is ignored during a forced tutorial or while canEscape is false. MainUI and then
        // MenuClose get a chance first, and the lobby is loaded only if neither handles it.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Reef.user.tutorialMgr.isForce)
            {
                return;
            }            
            if (canEscape == false)
            {
                return;
            }

            if (!MainUI.OnEscape() && !MenuClose.OnEscape())
            {
                GoLobby();
            }
        }
    }

    public static void GoLobby()
    {
        // Loads the next scene, then advances the tutorial and releases the locker that Start
        // turned on.
        SceneUtility.LoadScene("02.1 new char checker", true);
        Reef.user.tutorialMgr.ProgressTutorial();
        Reef.user.tutorialMgr.SetActiveLocker(false);
        GachaPreview.Delete();
    }

    public void StartGacha(int boxIdx, int effIdx, UIGachaItem gachaItem)
    {
        if (gachaItem == null)
            return;

        // The selection is stored before the affordability check, so a failed check still leaves
        // boxIdx, effIdx and gachaItem updated for ReStartGacha.
        this.boxIdx = boxIdx;
        this.effIdx = effIdx;
        this.gachaItem = gachaItem;
        // TITAN and GOLD prices are checked against the balance; any other price type requires
        // use_item_no in the inventory. No money is taken here; GetGachaResult deducts it after
        // the server succeeds.
        if (gachaItem.priceType == MoneyType.TITAN || gachaItem.priceType == MoneyType.GOLD)
        {
            if (!Reef.user.CheckMoney(gachaItem.priceType, gachaItem.priceValue))
            {
                SystemLayer.ShowShortage(gachaItem.priceType);
                return;
            }
        }
        else
        {
            Item itemInfo = Reef.user.inventory.FindItem(gachaItem.use_item_no);
            if (itemInfo == null)
            {
                Toast.Show(GameString.GetString("msg_no_item"), 3f);
                return;
            }
        }
        baseLayer.SetActive(false);
        MainUI.DisableTopLayer();
        DropBox();
    }

    /// <summary>
    /// Reuses the stored gachaItem. When its required item is missing, the popup offers the paid
    /// entry from GetNotFreeItem; confirming swaps gachaItem and runs the checks again.
    /// </summary>
    public void ReStartGacha()
    {
        if (gachaItem == null)
            return;
        
        if (gachaItem.priceType == MoneyType.TITAN || gachaItem.priceType == MoneyType.GOLD)
        {
            if (!Reef.user.CheckMoney(gachaItem.priceType, gachaItem.priceValue))
            {
                SystemLayer.ShowShortage(gachaItem.priceType);
                return;
            }
        }
        else
        {
            Item itemInfo = Reef.user.inventory.FindItem(gachaItem.use_item_no);
            if (itemInfo == null)
            {
    			UIGachaItem notFreeItem = gachaList.GetNotFreeItem(gachaItem.gachaNo);
    			if(notFreeItem == null)
    			{
                    Toast.Show(GameString.GetString("msg_no_item"), 3f);
    			    return;
    			}
    			
                SystemLayer.ShowPopup(
                    GameString.GetString("msg_no_item"),
                    GameString.GetString("ask_gacha_restart_titan"),
                    () =>
                    {
                        gachaItem = notFreeItem;
                        ReStartGacha();
                    });
                return;
            }
        }
        baseLayer.SetActive(false);
        MainUI.DisableTopLayer();
        DropBox();
    }

    public void DropBox()
    {
        info.SetActivePreview(false);
        // boxIdx and effIdx must be valid indices into boxes and effects.
        boxes[boxIdx].SetActive(true);
        effects[effIdx].SetActive(true);
        _camera.SetCamAndTarget(boxes[boxIdx].cam, boxes[boxIdx].target);
        StartOpenEffect(boxes[boxIdx]);
        StartCoroutine(CheckAnimationEnd(boxes[boxIdx]));
    }

    IEnumerator CheckAnimationEnd(GachaBox box)
    {
        canEscape = false;
        if (skipBtn != null)
        {
            skipBtn.SetActive(true);
        }
        // Ends when the animator reports the animation has finished or the skip button was
        // pressed. isSkip is cleared afterwards so the next box is not skipped automatically.
        while (ReefUtil.IsAnimationEnd(box.GetComponentInChildren<Animator>()) == false && !isSkip)
        {
            yield return null;
        }
        if (skipBtn != null)
        {
            skipBtn.SetActive(false);
        }
        isSkip = false;
        // The swap back to the preview and the purchase request both happen behind the white
        // screen; WhiteIn follows once the result is in.
        yield return ReefScreen.WhiteOut(whiteTime, null);
        boxes[boxIdx].SetActive(false);
        effects[effIdx].SetActive(false);
        EndOpenEffect();
        info.SetActivePreview(true);

        if (gachaItem != null)
            yield return CoroutineRunner.Start(GetGachaResult(gachaItem));

        info.UpdateInfo(gachaItem);
        yield return ReefScreen.WhiteIn(whiteTime, null);
        canEscape = true;
    }

    public void StartOpenEffect(GachaBox box)
    {
        if (openEff == null)
            return;

        openEff.SetActive(true);
        // Parents the effect under the box's effectLight and copies its world pose. lossyScale
        // matches the light's world scale, and EndOpenEffect restores identity values.
        openEff.transform.SetParent(box.effectLight);
        openEff.transform.position = box.effectLight.position;
        openEff.transform.rotation = box.effectLight.rotation;
        openEff.transform.localScale = box.effectLight.lossyScale;
    }

    public void EndOpenEffect()
    {
        if (openEff == null)
            return;

        openEff.SetActive(false);
        openEff.transform.position = Vector3.zero;
        openEff.transform.rotation = Quaternion.identity;
        openEff.transform.localScale = Vector3.one;
        _camera.ResetCamAndTarget();
    }

    IEnumerator GetGachaResult(UIGachaItem item)
    {
        yield return NetworkCheck.Check();
        
        SetBuyGachaItemRequest req = Reef.SetBuyGItem(item.gachaNo, (int)item.priceType);
        yield return req;
        // On error the UI is restored and no money is deducted. The local balance drops only after
        // the server confirms the purchase.
        if (req.isError)
        {
            yield return SessionCheck.Check(req.response.error);
            Toast.Show(req.displayError, 3f);
            MainUI.EnableTopLayer();
            baseLayer.SetActive(true);
            yield break;
        }

        Reef.user.UseMoney(item.priceType, item.priceValue);
        
        MainUI.EnableTopLayer();
        baseLayer.SetActive(true);
        SoundControl.PlayFxs("21005", 1f);
        PopupGachaResult.Show(req.response, this);
        Reef.user.gameReporter.SetGameReport(GameReportType.Gacha);
    }

    public void OnClickSkip()
    {
        isSkip = true;
    }

    public void OnSelectGacha(UIGachaItem item )
    {
        gachaList.SetSelectedItem(item);
        SetGachaInfo(item);
    }

    void SetGachaInfo(UIGachaItem item)
    {
        info.UpdateInfo(item);
    }
}
