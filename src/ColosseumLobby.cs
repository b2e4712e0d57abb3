using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lobby of the colosseum ("07.1 colosseum lobby"). It reads the player's colosseum info and the
/// ranking of the player's class, matches a rival (normal or titan) and shows the rival's record
/// and party, then starts the match with the server and loads the colosseum battle.
/// </summary>
[Version("v4")]
public class ColosseumLobby : MonoBehaviour
{
  public TMPro.TextMeshProUGUI rankText;
  public TMPro.TextMeshProUGUI scoreText;
  public TMPro.TextMeshProUGUI rivalText;

  public ColosseumInfo info;
  public List<ColosseumRankingInfo> ranking;
  public PvpUserData rival;

  IEnumerator Start()
  {
    yield return NetworkCheck.Check();
    GetColosseumInfoRequest req = Reef.GetColosseumInfo();
    yield return req;
    if (req.isError)
    {
      yield return Leave(req);
      yield break;
    }
    info = req.response.info;

    GetColosseumRankRequest rank = Reef.GetColosseumRank(info.data.classNum, 0);
    yield return rank;
    if (rank.isError)
    {
      yield return Leave(rank);
      yield break;
    }
    ranking = rank.response.list;

    rankText.text = info.rank.ToString();
    scoreText.text = info.score.ToString();
    Menu.isLobby = false;
    MenuClose.SetEscape(OnEscape);
    yield return ReefScreen.FadeIn(0.5f);
  }

  /// <summary>
  /// A request of the lobby's start failed: its alarm's close leaves for the lobby.
  /// </summary>
  IEnumerator Leave(Galrarel.Network.Request req)
  {
    yield return SessionCheck.Check(req.errorCode);
    ReefScreen.ScreenOn();
    SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
    {
      OnEscape();
    });
  }

  public void OnClickMatching()
  {
    CoroutineRunner.Start(this, Matching(false));
  }

  public void OnClickTitanMatching()
  {
    CoroutineRunner.Start(this, Matching(true));
  }

  /// <summary>
  /// An empty colosseum party is refused, as the other lobbies refuse one; nothing starts until a rival is matched.
  /// </summary>
  public void OnClickStart()
  {
    if (Reef.user.colosseumParty.memberCount <= 0)
    {
      Toast.Show(GameString.GetString("msg_party_no_member"), 3f);
      return;
    }
    if (rival == null)
      return;
    CoroutineRunner.Start(_AddBattle());
  }

  public void OnEscape()
  {
    SceneUtility.LoadScene("02.1 new char checker", true);
  }

  /// <summary>
  /// The match names the rival; the rival's target info gives the record and the party fought.
  /// </summary>
  IEnumerator Matching(bool titan)
  {
    yield return NetworkCheck.Check();
    LoaderRequest<SetColosseumMatchingResponse> req = titan ? (LoaderRequest<SetColosseumMatchingResponse>)Reef.SetColosseumReMatching() : Reef.SetColosseumMatching();
    yield return req;
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      Toast.Show(req.displayError, 3f);
      yield break;
    }
    PvpUserData match = req.response.data;

    GetColosseumTargetUserInfoRequest target = Reef.GetOtherUserInfo(match.unum);
    yield return target;
    if (target.isError)
    {
      yield return SessionCheck.Check(target.errorCode);
      Toast.Show(target.displayError, 3f);
      yield break;
    }
    rival = target.response.data;
    rival.unum = match.unum;
    rival.name = match.name;
    rival.score = match.score;
    rivalText.text = rival.name;
  }

  /// <summary>
  /// Starts the match in the player's class (the reply's b_num names it), then fights the
  /// colosseum party against the rival's.
  /// </summary>
  IEnumerator _AddBattle()
  {
    yield return NetworkCheck.Check();
    SetColosseumBattleStartRequest req = Reef.SetColosseumBattleStart(info.data.classNum);
    yield return req;
    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      Toast.Show(req.displayError, 3f);
      yield break;
    }

    yield return ReefScreen.FadeOut(0.5f);
    AsyncOperation op = SceneManager.LoadSceneAsync(ReefScene.COLOSSEUM_BATTLE);
    yield return op;

    GameObject go = GameObject.FindWithTag("Battle Manager");
    if (go == null)
    {
      Debug.LogError("Scene에 BattleManager가 없습니다.");
      yield break;
    }

    ColosseumBattleManager battle = go.GetComponent<ColosseumBattleManager>();
    ColosseumBattleInfo battleInfo = new ColosseumBattleInfo();
    battleInfo.b_num = req.response.b_num;
    battleInfo.wave = 1;
    battleInfo.limitTurn = info.data.battleTurn;
    battleInfo.sound = info.data.bgm;
    battleInfo.initInfo = info;
    battleInfo.ally = new PvpUserData();
    battleInfo.ally.unum = Reef.user.unum;
    battleInfo.ally.name = Reef.user.nname;
    battleInfo.ally.score = info.score;
    battleInfo.ally.party = new BattleParty(Reef.user.colosseumParty, null);
    battleInfo.enemy = rival;
    battleInfo.team.Add(battleInfo.ally.party);
    // ColosseumBattleInfo.enemy hides BattleInfo's enemy parties, which the battle fights.
    ((BattleInfo)battleInfo).enemy.Add(rival.party);
    yield return Singleton<EffectManager>.Instance.LoadCommonEffect();
    battle.Init(battleInfo);
  }
}
