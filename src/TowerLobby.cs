using System.Collections;
using Galrarel;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lobby of the tower ("08.1 tower lobby"). It reads the player's floor from the server and its
/// TowerSheet row; the floor's tap shows PopupTowerEnter with the tower party, whose enter starts
/// the floor with the server and loads the tower battle.
/// </summary>
[Version("v4")]
public class TowerLobby : MonoBehaviour
{
  public Tower tower;

  IEnumerator Start()
  {
    yield return NetworkCheck.Check();
    GetTowerInfoRequest req = Reef.GetTower();
    yield return req;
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

    Menu.isLobby = false;
    MenuClose.SetEscape(OnEscape);
    // The request keeps the floor in Reef.user.tower_floor; a floor without a TowerSheet row sends
    // the player back out.
    TowerData data = TowerSheet.sheet.GetItem(Reef.user.tower_floor);
    if (data == null)
    {
      OnEscape();
      yield break;
    }
    tower = new Tower(data);
    yield return ReefScreen.FadeIn(0.5f);
  }

  public void OnClickFloor()
  {
    PopupTowerEnter popup = PopupTowerEnter.Show(tower, Reef.user.towerParty);
    popup.onEnter = AddBattle;
  }

  public void OnEscape()
  {
    SceneUtility.LoadScene("02.1 new char checker", true);
  }

  void AddBattle()
  {
    CoroutineRunner.Start(_AddBattle());
  }

  /// <summary>
  /// Starts the floor (the reply's b_num names the run), then fights the floor's waves of
  /// TowerMonGroupSheet with the tower party under the floor's penalty.
  /// </summary>
  IEnumerator _AddBattle()
  {
    yield return NetworkCheck.Check();
    SetTowerBattleStartRequest req = Reef.SetTowerBattleStart(tower.data.no);
    yield return req;
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      Toast.Show(req.displayError, 3f);
      yield break;
    }

    yield return ReefScreen.FadeOut(0.5f);
    AsyncOperation op = SceneManager.LoadSceneAsync(ReefScene.TOWER_BATTLE);
    yield return op;

    GameObject go = GameObject.FindWithTag("Battle Manager");
    if (go == null)
    {
      Debug.LogError("Scene에 BattleManager가 없습니다.");
      yield break;
    }

    TowerBattleManager battle = go.GetComponent<TowerBattleManager>();
    TowerMonGroup monGroup = TowerMonGroupSheet.sheet.GetMonGroup(tower.data.no);
    TowerBattleInfo info = new TowerBattleInfo();
    info.floor = tower.data.no;
    info.b_num = req.response.b_num;
    info.wave = 1;
    info.waveCnt = monGroup.waveCnt;
    info.limitTurn = monGroup.GetLimitTurn();
    info.pno = tower.data.penalty_no;
    info.team.Add(new BattleParty(Reef.user.towerParty, tower.data.penalty_no));
    // One enemy party per wave, from 1-based waves.
    for (int i = 0; i < monGroup.waveCnt; ++i)
    {
      FixMonBattleUnitGenerator gen = new FixMonBattleUnitGenerator(monGroup.GetMonGroup(i + 1));
      info.enemy.Add(new BattleParty(gen.Generate()));
    }
    info.sound = tower.data.sound;
    yield return LoadMap();
    yield return Singleton<EffectManager>.Instance.LoadCommonEffect();
    battle.Init(info);
  }

  IEnumerator LoadMap()
  {
    MapData map = MapSheet.sheet.GetItem(tower.data.map);
    yield return AssetBundleManager.LoadCachedLevel(map.bundle, map.res);
    Scene s = SceneManager.GetSceneByName(map.res);
    while (!SceneManager.SetActiveScene(s))
    {
      yield return null;
    }
  }
}
