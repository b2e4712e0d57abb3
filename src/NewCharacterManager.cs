/*
 * Queues cards for characters the user doesn't own yet and shows them one by one. CheckNewCore
 * queues from a list of received items and can start the display at once, while CheckNewCharacter
 * only queues from the inventory's cores. The display coroutine registers each queued character
 * with the server, shows a popup and waits for it to close, then drops it from the queue. After a
 * pass that began with a non-empty queue, it advances the tutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

public static class NewCharacterManager
{
	/// <summary>
	/// Static, so queued cards persist across scenes until shown or dropped.
	/// </summary>
	static List<CardInfoData> newCharList = new List<CardInfoData>();

    public static Coroutine ShowNewCharacter()
    {
        return CoroutineRunner.Start(AddAndShowNewCharCoroutine());
    }

    static void AddNewCharacter(CardInfoData cardData)
    {
        // A card already in the queue is not added twice.
        if (newCharList.Contains(cardData) == false)
        {
            newCharList.Add(cardData);
        }
    }

    static void PopFirst()
    {
        if (newCharList.Count > 0)
        {
            newCharList.RemoveAt(0);
        }
    }

    public static void CheckNewCore(List<ItemResponse> itemList, bool isShowNow = true)
    {
        bool isExistNew = false;
        foreach (ItemResponse item in itemList)
        {
            CardInfoData cardData = CardInfoSheet.sheet.GetItem(item.item_no);
            if (cardData != null)
            {
                string charNo = cardData.char_no;
                // A char_no of "0" marks a card with no character, so it is never queued.
                if ( charNo != "0" && Reef.user.characters.ContainsCharacter(charNo) == false)
                {
                    AddNewCharacter(cardData);
                    isExistNew = true;
                }
            }
        }
        if (isShowNow == true && isExistNew == true)
            ShowNewCharacter();
    }

    public static void CheckNewCharacter()
    {
        List<Item> itemList = Reef.user.inventory.GetItems(ItemType.CORE);
        foreach (Item item in itemList)
        {
            CardInfoData cardData = CardInfoSheet.sheet.GetItem(item.no);
            if (cardData != null)
            {
                string charNo = cardData.char_no;
                if (charNo != "0" && Reef.user.characters.ContainsCharacter(charNo) == false)
                {
                    AddNewCharacter(cardData);
                }
            }
        }
    }

    static IEnumerator AddAndShowNewCharCoroutine()
    {
        bool isTutoProgress = false;
        // Remembered before the loop, because the queue is empty once the loop ends.
        if (newCharList.Count > 0)
        {
            isTutoProgress = true;
        }

        while (newCharList.Count > 0)
        {
            yield return NetworkCheck.Check();
            ReefScreen.ScreenOut();
            var req = Reef.AddCharacter(newCharList[0].char_no, newCharList[0].card_no);
            yield return req;

            if (req.isError)
            {
                // On a server error the head card is dropped and the coroutine stops. Cards behind
                // it stay queued, and the tutorial is not advanced.
                yield return SessionCheck.Check(req.response.error);
                ReefScreen.ScreenOn();
                Toast.Show(req.displayError, 3f);
                PopFirst();
                yield break;
            }
            
            bool end = false;

            var pp = PopupNewCharacter.Show(newCharList[0].char_no);
            pp.onClose += () =>
            {
                end = true;
            };
            SoundControl.PlayFxs("21005", 1f);
            
            ReefScreen.ScreenOn();

            // Polls once per frame until the popup's onClose handler sets end.
            while (end == false)
            {
                yield return null;
            }
            
            PopFirst();
        }

        if (isTutoProgress)
        {
            Reef.user.tutorialMgr.ProgressTutorial();
        }
        yield return null;
    }
}
