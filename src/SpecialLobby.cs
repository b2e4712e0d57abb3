/*
 * Runs the special dungeon lobby. Start fetches the remaining entry count, the reset count and the
 * dungeon list from the server, then fades in. Picking a slot stores its info and shows the
 * difficulty panel. Picking a difficulty opens the charge shop when no entries remain; otherwise
 * it opens the gate, whose enter callback loads the battle scene, builds a SpecialBattleInfo from
 * the chosen dungeon data and monster group, loads the map and starts the battle manager. Buying
 * or using a charge item reloads this scene so that Start fetches fresh counts.
 */
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.SceneManagement;

[Version("v4")]
public class SpecialLobby : MonoBehaviour
{
  public TMPro.TextMeshProUGUI countText;
  public UISpecialDungeonList dungeonList;
  public GameObject difficulty;
  SpecialDungeonData data;
  SpecialMonGroup monGroup;
  
  public SecInt count = 0;
  public SecInt resetCount = 0;
  SpecialDungeonInfo _info;
  
  /// <summary>
  /// Setting info also toggles the difficulty panel: null hides it, and any slot info shows it.
  /// </summary>
  public SpecialDungeonInfo info
  {
    get { return _info; }
    set
    {
      _info = value;
      difficulty.SetActive(_info != null);
    }
  }
  
  System.Collections.IEnumerator Start()
  {
    yield return NetworkCheck.Check();
    GetSpecialInfoRequest req = Reef.GetSpecialInfo();
    yield return req;
    // On a failed fetch the screen is turned on so the alarm is visible, and confirming the alarm
    // leaves the lobby.
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      ReefScreen.ScreenOn();
      SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
      {
        OnEscape();
      });
      yield break;
    }
    
    // Clearing info hides the difficulty panel until a slot is picked.
    info = null;
    count = req.response.default_cnt;
    resetCount = req.response.reset_cnt;
    dungeonList.SetList(req.response.list);
    countText.text = count.ToString();
    Menu.isLobby = false;
    MenuClose.SetEscape(OnEscape);
    if (!Init())
    {
      OnEscape();
    }
    else
    {
      yield return ReefScreen.FadeIn(0.5f);
    }
  }
  
  public bool Init()
  {
    return true;
  }
  
  public void OnClickSlot(UISpecialDungeonSlot slot)
  {
    if (slot == null)
      return;
    
    info = slot.info;
    // Every slot is switched off first, then the clicked slot plays its effect.
    dungeonList.SetOnOffAllSlot(false);
    
    slot.OnClickEffect();
  }
  
  /// <summary>
  /// A slot must be picked first because this reads info.dno. The data and monGroup stored here are
  /// what _AddBattle and LoadMap read later.
  /// </summary>
  public void OnClickDifficulty(int difficulty)
  {
    data = SpecialDungeonSheet.sheet.GetData(info.dno, difficulty);
    monGroup = SpecialMonGroupSheet.sheet.GetMonGroup(data.ano);
    
    // With no entries left and no resets, a done warning is shown. With resets left, the charge
    // shop opens showing the reset count and the dungeon's buy limit.
    if (count == 0)
    {
      if (resetCount == 0)
      {
        SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetString("msg_special_done"), null);
      }
      else
      {
        PopupChargeShop pp = PopupChargeShop.Show(ShopType.Special);
        pp.onCharge = OnCharge;
        pp.onUse = OnUse;
        pp.SetTitle(GameString.GetString("title_special_charge"));
        pp.SetDesc(GameString.GetStringFormat("form_special_charge", resetCount, info.buy_limit));
      }
      return;
    }
    
    
    PopupSpecialGate gate = PopupSpecialGate.ShowPopup(data, monGroup);
    gate.onEnter = AddBattle;
  }
  
  public void OnClickNoDifficulty()
  {
    info = null;
    dungeonList.SetOnOffAllSlot(true);
  }
  
  public void OnCharge(PopupChargeShop pp, ChargeShopItem goods)
  {
    CoroutineRunner.Start(this, SetBuyChargeItem(goods));
  }

  public void OnUse(PopupChargeShop pp, ChargeShopItem goods)
  {
    CoroutineRunner.Start(this, SetUsingItem(goods));
  }

  
  public void OnEscape()
  {
    SceneUtility.LoadScene("02.1 new char checker", true);
  }
  
  void AddBattle()
  {
    CoroutineRunner.Start(_AddBattle());
  }
  
  System.Collections.IEnumerator _AddBattle()
  {
    yield return ReefScreen.FadeOut(0.5f);
    AsyncOperation op = SceneManager.LoadSceneAsync("10.2 special battle");
    yield return op;
    
    // The manager is looked up by tag only after the scene load has finished, since it lives in
    // the new scene.
    GameObject go = GameObject.FindWithTag("Battle Manager");
    if (go == null)
    {
      Debug.LogError("Scene에 BattleManager가 없습니다.");
      yield break;
    }
    
    SpecialBattleManager battle = go.GetComponent<SpecialBattleManager>();
    SpecialBattleInfo info = new SpecialBattleInfo();
    info.dno = data.dno;
    info.ano = data.ano;
    info.wave = 1;
    info.waveCnt = monGroup.waveCnt;
    info.team.Add(new BattleParty(Reef.user.parties.mainParty, data.pno));
    
    
    List<BattleParty> enemies = new List<BattleParty>();
    // Wave numbers passed to GetMonGroup start at 1, so waveCnt 3 yields enemy parties for waves
    // 1, 2 and 3 in that order.
    for (int i=0; i<monGroup.waveCnt; ++i)
    {
      FixMonBattleUnitGenerator gen = new FixMonBattleUnitGenerator(monGroup.GetMonGroup(i + 1));
      enemies.Add(new BattleParty(gen.Generate()));
    }
    
    info.enemy.AddRange(enemies);
    info.sound = data.sound;
    // The map and common effects are loaded before Init so the battle starts with its scene ready.
    yield return LoadMap();
    yield return Singleton<EffectManager>.Instance.LoadCommonEffect();
    battle.Init(info);
	}
  
  System.Collections.IEnumerator LoadMap()
  {
    MapData map = MapSheet.sheet.GetItem(data.map);
    yield return AssetBundleManager.LoadCachedLevel(map.bundle, map.res);
    Scene s = SceneManager.GetSceneByName(map.res);
    // SetActiveScene fails until the loaded map scene is ready, so the call is retried once per
    // frame.
    while (!SceneManager.SetActiveScene(s))
    {
      yield return null;
    }
  }
  
  System.Collections.IEnumerator SetBuyChargeItem(ChargeShopItem goods)
  {
    if (goods == null)
      yield break;
    
    yield return NetworkCheck.Check();
    Locker.Lock();
    
    // The error path releases the lock and shows a toast. On success the screen fades, the lock is
    // released and the current scene reloads so Start fetches new counts.
    SetBuyChargeItemRequest req = Reef.SetBuyChargeItem(90005, goods.item_no, 1);
    yield return req;
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      Locker.Release();
      Toast.Show(req.displayError, 3f);
      yield break;
    }
    
    yield return ReefScreen.FadeOut();

    Locker.Release();
    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
  }

  System.Collections.IEnumerator SetUsingItem(ChargeShopItem goods)
  {
    if (goods == null)
      yield break;

    Galrarel.Network.Request req = null;

    yield return NetworkCheck.Check();
    Locker.Lock();

    req = Reef.SetItemUsing(goods.item, false);
    yield return req;
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      Locker.Release();
      Toast.Show(req.displayError, 3f);
      yield break;
    }

    yield return ReefScreen.FadeOut();

    Locker.Release();
    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
  }
}
