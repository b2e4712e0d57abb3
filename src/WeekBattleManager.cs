/*
 * Battle manager for weekly dungeons. It registers the week-specific prepare, result and exit
 * states around the shared battle states, decides after each action whether the battle goes on,
 * and reports battle start and end to the server. The start report stores a battle number in the
 * WeekBattleInfo. The end report sends that number back with the result and the main party index.
 * The end reply then fills the reward and, on a win, raises the highest cleared difficulty saved
 * for that day.
 */
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

[Version("v4")]
public class WeekBattleManager : BattleManager
{
  private BattlePocket _pocket;
  public override BattlePocket pocket
  {
    get
    {
      // The pocket is built from the user's pocket on first access and then reused for the rest of
      // the battle.
      if (_pocket == null)
      {
        _pocket = new BattlePocket();
        _pocket.Init(Reef.user.pocket);
      }
      return _pocket;
    }
  }

  protected override void Awake()
  {
    base.Awake();
#pragma warning disable 0618
    // Registers this instance in the shared static slot, so code that reads BattleManager._me
    // finds the week manager.
    BattleManager._me = this;
#pragma warning restore 0618
  }

  protected override void InitializeState()
  {
    AddState(new BattleStateNone(this));
    AddState(new WeekBattleStatePrepare(this));
    AddState(new BattleStateLoading(this));
    AddState(new BattleStateIntro(this));
    AddState(new BattleStateIntroEnd(this));
    AddState(new BattleStateInit(this));
    AddState(new BattleStateWaveStart(this));
    AddState(new BattleStateTurnInit(this));
    AddState(new BattleStateTurnEnd(this));
    AddState(new BattleStateCheckAction(this));
    AddState(new BattleStateActionStart(this));
    AddState(new BattleStateCommand(this));
    AddState(new BattleStateAction(this));
    AddState(new BattleStateActionEnd(this));
    AddState(new BattleStateCheckBattle(this));
    AddState(new BattleStateContinueWait(this));
    AddState(new BattleStateContinue(this));
    AddState(new BattleStateWaveEnd(this));
    AddState(new BattleStateWin(this));
    AddState(new BattleStateLose(this));
    AddState(new BattleStateGiveup(this));
    AddState(new WeekBattleStateResult(this));
    AddState(new WeekBattleStateExit(this));
    AddState(new BattleStatePause(this));
    // The machine starts in NONE, and the PREPARE, RESULT and EXIT states are served by the week
    // versions.
    state = BattleState.NONE;
  }

  public override BattleState CheckGameEnd()
  {
    // Enemies are checked first, so when both sides die at once the outcome is a wave end or a
    // win, never a loss.
    if (enemy.isAllDead)
    {
      if (enemy.remainParty)
        return BattleState.WAVE_END;

      info.result = BattleResultType.Win;
      return BattleState.WIN;
    }

    if (ally.isAllDead)
    {
      // If continuing is not allowed, a wiped party loses at once; otherwise the battle waits for
      // a continue choice.
      if (no_continue)
      {
        info.result = BattleResultType.Lose;
        return BattleState.LOSE;
      }

      return BattleState.CONTINUE_WAIT;
    }

    return BattleState.CHECK_ACTION;
  }

  public IEnumerator SetBattleStart()
  {
    yield return NetworkCheck.Check();
    WeekBattleInfo info = (WeekBattleInfo)this.info;
    SetWeekInfoStartRequest req = Reef.SetWeekInfoStart(info.dungeon);
    yield return req;

    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
      {
        state = BattleState.EXIT;
      });
      yield break;
    }

    info.b_num = req.response.b_num;
  }

  public IEnumerator SetBattleEnd()
  {
    yield return NetworkCheck.Check();
    WeekBattleInfo info = (WeekBattleInfo)this.info;
    // b_num must already have been set by SetBattleStart.
    SetWeekInfoEndRequest req = Reef.SetWeekInfoEnd(info.b_num, (int)info.result, Reef.user.parties.main_idx);
    yield return req;

    if (req.isError)
    {
      yield return SessionCheck.Check(req.errorCode);
      SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
      {
        state = BattleState.EXIT;
      });
      yield break;
    }

    info.reward = new BattleReward();
    info.reward.gold = req.response.br.gold;
    info.reward.exp = req.response.br.exp;
    info.reward.item = new List<ItemResponse>();
    info.reward.item = req.response.items;
    GetReward();
    
    if (info.result == BattleResultType.Win)
    {
      // Only a higher difficulty is saved: with 1 stored, a win at 2 saves 2 and a win at 0 keeps
      // 1. WeekLobby reads this key to unlock difficulty buttons.
      int viewWeeklyDif = PlayerPrefs.GetInt("week_difficulty_" + info.day, 0);
      
      if (info.difficulty > viewWeeklyDif)
      {
        PlayerPrefs.SetInt("week_difficulty_" + info.day, info.difficulty);
      }
    }
  }

  /// <summary>
  /// Left empty, so monster skill turns do nothing in week battles.
  /// </summary>
  public override void OnMonsterSkillTurn()
  {
  }

  public override int currentTurn
  {
    // The turn count is the battle info's useTurn, cast to int.
    get { return (int)info.useTurn; }
  }

}
