/*
 * Runs the weekly dungeon lobby. Start shows a tip, waits three seconds, then fetches remaining
 * entries, resets and today's day number. Init fills the day slots from that day's week sheet row
 * and unlocks difficulty buttons from the highest cleared difficulty that the battle manager
 * saved. Choosing a difficulty opens either the charge shop or the gate, whose enter callback
 * builds a WeekBattleInfo from the chosen dungeon and monster group, loads the battle scene and
 * map, and starts the WeekBattleManager. Buying or using a charge item reloads this scene to
 * refresh the counts.
 */
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.SceneManagement;

[Version("v4")]
public class WeekLobby : MonoBehaviour
{
  public List<GameObject> difficultyBtnList;
  
  public UIDays list;
  
  public SecInt count = 0;
  public SecInt resetCount = 0;
  
  public SecInt today = 0;
  
  WeekData data;
  WeekDungeonData dungeon;
  WeekMonGroup monGroup;
  
  System.Collections.IEnumerator Start()
  {
    yield return NetworkCheck.Check();
    AdManager.ShowTip();
    yield return new WaitForSeconds(3);
    
    GetWeekInfoRequest req = Reef.GetWeekInfo();
    yield return req;
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      ReefScreen.ScreenOn();
      // The screen is turned on so the alarm is visible, and confirming the alarm leaves the
      // lobby.
      SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
      {
        OnEscape();
      });
      yield break;
    }
    
    count = req.response.default_cnt;
    resetCount = req.response.reset_cnt;
    today = req.response.day;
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
    Reef.user.inventory.UseBaseMoneyItems();
  }
  
  public bool Init()
  {
    // If there is no week row for today, Init fails and Start leaves the lobby.
    data = WeekSheet.sheet.GetItem(today);
    if (data == null)
      return false;

    UIWeekSlot[] obj = list.GetComponentsInChildren<UIWeekSlot>();
    foreach (UIWeekSlot item in obj)
    {
      item.SetWeekInfo(today, count, data.enter_cnt);
    }

    list.Reposition();
    
    SetDifficulty();
    
    Reef.user.expMgr.ExecutePlayerExpUpAll();
    Reef.user.achieveMgr.Notify();
    return true;
  }
  
  private void SetDifficulty()
  {
    // Day 0 hides every difficulty button.
    if (today == 0)
    {
      foreach (GameObject item in difficultyBtnList)
      {
        item.SetActive(false);
      }
      return;
    }
    
    int viewWeeklyDif = PlayerPrefs.GetInt("week_difficulty_" + today, 0);
    
    int count = difficultyBtnList.Count;
    
    for (int i = 0; i < count; i++)
    {
      // Button i is shown when i is at most the saved value. Saved 2 shows buttons 0, 1 and 2, and
      // with nothing saved only button 0 shows.
      difficultyBtnList[i].SetActive(i <= viewWeeklyDif);
    }
  }
  
  public void OnClickWeekSlot(UIWeekSlot slot)
  {
    if (slot == null)
      return;

    SoundControl.PlayFxs("23001", 1);
    
    PopupWeekReward.ShowPopup(slot.day);
  }
  
  public void OnClickDifficulty(int difficulty)
  {
    // today is cast to DayType to pick the dungeon. The dungeon and monGroup stored here are read
    // later by _AddBattle and LoadMap.
    dungeon = WeekDungeonSheet.sheet.GetData((DayType)(int)today, difficulty);
    monGroup = WeekMonGroupSheet.sheet.GetMonGroup(dungeon.ano);
    
    // With no entries and no resets, a done warning is shown. With resets left, the charge shop
    // opens showing the reset count and today's buy maximum.
    if (count == 0)
    {
      if (resetCount == 0)
      {
        SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetString("msg_week_done"), null);
      }
      else
      {
        PopupChargeShop pp = PopupChargeShop.Show(ShopType.Week);
        pp.onCharge = OnCharge;
        pp.onUse = OnUse;
        pp.SetTitle(GameString.GetString("title_week_charge"));
        pp.SetDesc(GameString.GetStringFormat("form_week_charge", resetCount, data.today_buy_max));
      }
      return;
    }
    
    
    PopupWeekGate gate = PopupWeekGate.ShowPopup(data, dungeon, monGroup);
    gate.onEnter = AddBattle;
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
  
  void AddBattle(int difficulty)
  {
    CoroutineRunner.Start(_AddBattle(difficulty));
  }
  
  System.Collections.IEnumerator _AddBattle(int difficulty)
  {
    yield return ReefScreen.FadeOut(0.5f);
    AsyncOperation op = SceneManager.LoadSceneAsync("09.2 week battle");
    yield return op;
    
    // The manager is looked up by tag only after the battle scene has finished loading.
    GameObject go = GameObject.FindWithTag("Battle Manager");
    if (go == null)
    {
      Debug.LogError("Scene에 BattleManager가 없습니다.");
      yield break;
    }
    
    WeekBattleManager battle = go.GetComponent<WeekBattleManager>();
    WeekBattleInfo info = new WeekBattleInfo();
    info.dungeon = dungeon.ano;
    info.wave = 1;
    info.waveCnt = monGroup.waveCnt;
    info.pno = dungeon.penalty_no;
    // day and difficulty let WeekBattleManager.SetBattleEnd save the cleared difficulty under this
    // day's key.
    info.day = today;
    info.difficulty = difficulty;
    info.team.Add(new BattleParty(Reef.user.parties.mainParty, dungeon.penalty_no));
    
    
    List<BattleParty> enemies = new List<BattleParty>();
    // Waves are requested from 1 to waveCnt, one enemy party per wave, in order.
    for (int i=0; i<monGroup.waveCnt; ++i)
    {
      FixMonBattleUnitGenerator gen = new FixMonBattleUnitGenerator(monGroup.GetMonGroup(i + 1));
      enemies.Add(new BattleParty(gen.Generate()));
    }
    
    info.enemy.AddRange(enemies);
    info.sound = dungeon.sound;
    yield return LoadMap();
    yield return Singleton<EffectManager>.Instance.LoadCommonEffect();
    battle.Init(info);
	}
  
  System.Collections.IEnumerator LoadMap()
  {
    MapData map = MapSheet.sheet.GetItem(dungeon.map);
    yield return AssetBundleManager.LoadCachedLevel(map.bundle, map.res);
    Scene s = SceneManager.GetSceneByName(map.res);
    // Retries each frame until the loaded map scene can be made active.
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
    // released and the scene reloads so Start fetches new counts.
    SetBuyChargeItemRequest req = Reef.SetBuyChargeItem(90003, goods.item_no, 1);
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
  
  void Update()
  {
    // Escape is ignored during a forced tutorial. Otherwise the main UI and then open menus get it
    // first, and the lobby closes only if neither handles it.
    if (Input.GetKeyUp(KeyCode.Escape))
    {
      if (Reef.user.tutorialMgr.isForce)
        return;
      
      if (MainUI.OnEscape())
        return;
      
      if (MenuClose.OnEscape())
        return;
      
      OnEscape();
      return;
    }
  }
}
