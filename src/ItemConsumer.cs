/*
 * Runs item use as Unity coroutines. The public entry picks a handler by the item's runtime type.
 * Each handler takes Locker, saves the user's level and currencies, waits for a network check,
 * sends the consume request and releases the lock. It then shows an effect based on the difference
 * from the saved values. Errors also wait on a session check and show a toast. Results go to an
 * optional bool callback; the auto variant takes no callback and only plays gold and tp effects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public static class ItemConsumer
{
    public static IEnumerator SetItemConsume(Item item, int cnt, Action<bool> callback)
    {
        // Yielding the nested enumerator runs the chosen handler to completion before this
        // coroutine ends; an item of any other type reports false at once.
        if(item is ConsumeItem)
            yield return SetItemConsume(item as ConsumeItem, cnt, callback);
        else if(item is BoostItem)
            yield return SetItemConsume(item as BoostItem, cnt, callback);
        else
            _call(callback, false);
    }

    static IEnumerator SetItemConsume(ConsumeItem item, int cnt, Action<bool> callback)
    {
        // The lock is taken before the null check, so each exit path below must release it: null
        // item, failed request and success each do.
        Locker.Lock();

        if(item == null)
        {
            // Nothing to use: the lock taken above is released.
            Locker.Release();
            _call(callback, false);
            yield break;
        }

        var user = Reef.user;

        //이전 값 저장
        int lv = user.level;
        int exp = user.exp;
        int ap = user.ap;
        int gold = user.gold;
        int tp = user.tp;

        //네트워크 확인
        yield return NetworkCheck.Check();

        //아이템 소비
        var req = Reef.SetItemConsume(item, cnt);
        yield return req;

        //결과 처리
        if(req.isError)
        {
            // A failed request releases the lock too.
            Locker.Release();
            // The session check is awaited after the lock is released, so the lock is not held
            // while the check runs.
            yield return SessionCheck.Check(req.response.error);
            Toast.Show(req.displayError);
            _call(callback, false);
            yield break;
        }

        Locker.Release();

        //연출
        switch(item.data.subType)
        {
        case ItemSubType.AP_SCROLL:
            // Each amount shown is the current value minus the saved one, e.g. gold 100 before and
            // 350 after shows 250.
            FloatingMoneyResult.Show(MoneyType.AP, user.ap - ap);
            break;
        case ItemSubType.GOLD_SCROLL:
            FloatingMoneyResult.Show(MoneyType.GOLD, user.gold - gold);
            break;
        case ItemSubType.PEXP_SCROLL:
            Toast.Show(GameString.GetStringFormat("form_pexp_up", user.exp - exp));
            // The level-up popup opens only when the level differs from the saved one.
            if(lv != user.level) PopupPlayerLevelUp.ShowPopup();
            break;
        case ItemSubType.TP_SCROLL:
            FloatingMoneyResult.Show(MoneyType.TITAN, user.tp - tp);
            break;
        case ItemSubType.INSTANT_BOX:
            NewCharacterManager.ShowNewCharacter();
            // The items listed in the reply are shown, then the player exp update runs with the
            // type ReefUtil derives from the item's param.
            PopupInstantBoxResult.Show(req.response.ilist);
            user.expMgr.ExecutePlayerExpUpNow(ReefUtil.GetBoxExpType(item.data.param.ToString()));
            break;
        }

        _call(callback, true);
    }

    /// <summary>
    /// Variant without a callback: success and failure are not reported, and only gold and tp
    /// scrolls show an effect, each awaited with the argument 3f.
    /// </summary>
    public static IEnumerator SetItemAutoConsume(ConsumeItem item, int cnt)
    {
        Locker.Lock();

        if(item == null)
        {
            Locker.Release();
            yield break;
        }

        var user = Reef.user;

        //이전 값 저장
        int lv = user.level;
        int exp = user.exp;
        int ap = user.ap;
        int gold = user.gold;
        int tp = user.tp;

        //네트워크 확인
        yield return NetworkCheck.Check();

        //아이템 소비
        var req = Reef.SetItemConsume(item, cnt);
        yield return req;

        //결과 처리
        if(req.isError)
        {
            Locker.Release();
            yield return SessionCheck.Check(req.response.error);
            Toast.Show(req.displayError);
            yield break;
        }

        Locker.Release();

        switch(item.data.subType)
        {
        case ItemSubType.GOLD_SCROLL:
            yield return FloatingAutoMoneyResult.Show(MoneyType.GOLD, user.gold - gold, 3f);
            break;
        case ItemSubType.TP_SCROLL:
            yield return FloatingAutoMoneyResult.Show(MoneyType.TITAN, user.tp - tp, 3f);
            break;
        }
    }

    /// <summary>
    /// Same locking and error flow as the consumable handler; on success both listed subtypes show
    /// nothing and the callback gets true.
    /// </summary>
    static IEnumerator SetItemConsume(BoostItem item, int cnt, Action<bool> callback)
    {
        Locker.Lock();

        if(item == null)
        {
            // Nothing to use: the lock taken above is released.
            Locker.Release();
            _call(callback, false);
            yield break;
        }

        var user = Reef.user;

        //이전 값 저장
        int lv = user.level;
        int exp = user.exp;
        int ap = user.ap;
        int gold = user.gold;
        int tp = user.tp;

        //네트워크 확인
        yield return NetworkCheck.Check();

        //아이템 소비
        var req = Reef.SetItemConsume(item, cnt);
        yield return req;

        //결과 처리
        if(req.isError)
        {
            // A failed request releases the lock too.
            Locker.Release();
            yield return SessionCheck.Check(req.response.error);
            Toast.Show(req.displayError);
            _call(callback, false);
            yield break;
        }

        Locker.Release();

        //연출
        switch(item.data.subType)
        {
        case ItemSubType.EXP_RATE: break;
        case ItemSubType.GOLD_RATE: break;
        }

        _call(callback, true);
    }

    /// <summary>
    /// Skips the call when no callback was given.
    /// </summary>
    static void _call(Action<bool> callback, bool r)
    {
        if(callback != null) callback(r);
    }
}
