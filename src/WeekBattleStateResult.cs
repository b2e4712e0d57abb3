/*
 * Result state that reports the battle end and shows the outcome. A give-up sends the end report
 * and exits at once. Any other result fades, grays the camera unless it was a win, sets the camera
 * to its result view on a win, reports the end, then shows the result UI; a win also grants weekly
 * dungeon exp and a clear report.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using UI;

public class WeekBattleStateResult: WeekBattleStateImpl
{
  private bool isDone;
  private bool isError;
  private bool exit;
  public WeekBattleStateResult(WeekBattleManager battle): base(battle, BattleState.RESULT)
  {}

  public override void OnEnter()
  {
    base.OnEnter();
    isDone = false;
    isError = false;
    exit = false;
    CoroutineRunner.Start(Init());
  }

  public override bool OnCheck(ref BattleState state)
  {
    if (isError)
    {
      state = BattleState.EXIT;
      return true;
    }

    // After a shown result, exit stays false, so this state does not leave on its own; only the
    // give-up path sets exit.
    if (!isDone) return false;
    
    if (exit)
    {
      state = BattleState.EXIT;
      return true;
    }
    
    return false;

  }
  
  IEnumerator Init()
  {
    if (battle.info.result == BattleResultType.Giveup)
    {
      yield return battle.SetBattleEnd();
      exit = true;
      isDone = true;
      yield break;
    }
    
    yield return ReefScreen.FadeOut();
    Time.timeScale = 1;
    battle.OnUI(false);
    battle.cameraManager.SetGray(battle.info.result != BattleResultType.Win);
    if (battle.info.result == BattleResultType.Win)
    {
      battle.cameraManager.SetState(BattleCameraState.Result);
    }
    
    // The fade-in is not awaited, so the end report starts while the fade is still running.
    ReefScreen.FadeIn();

    yield return battle.SetBattleEnd();
    // A failed end report leaves reward unset: its alarm's OK exits, with no result and no exp.
    if (battle.info.reward == null) yield break;
    
    yield return new WaitForSeconds(1);
    battle.cameraManager.SetBlur(true);
    battle.resultUI.SetResult();
    if (battle.info.result == BattleResultType.Win)
    {
      Reef.user.expMgr.AddPlayerExp(PlayerExpType.WEEK_DUNGEON);
      Reef.user.gameReporter.SetGameReport(GameReportType.WeekDungeonClear, 1);
    }
    
    isDone = true;
  }
}
