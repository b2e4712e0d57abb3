/*
 * Prepare state that sets up both sides and shows the main UI. After a tip and a two-second wait
 * it reports the battle start. Once that coroutine ends, OnCheck moves the machine to LOADING.
 */
using System.Collections;
using UnityEngine;
using Galrarel;
using UI;

public class WeekBattleStatePrepare: WeekBattleStateImpl
{
  private bool isDone;
  public WeekBattleStatePrepare(WeekBattleManager battle): base(battle, BattleState.PREPARE)
  {
  }

  public override void OnEnter()
  {
    base.OnEnter();
    // Reset on each entry, so a re-entered prepare state waits for its own start report.
    isDone = false;
    
    battle.SetMe();
    battle.SetMonster();
    battle.mainUI.Hide(false);
    CoroutineRunner.Start(Init());
  }

  public override void OnUpdate(float delta)
  {
    base.OnUpdate(delta);
  }

  public override bool OnCheck(ref BattleState state)
  {
    if (isDone)
    {
      state = BattleState.LOADING;
      return true;
    }
    return false;
  }

  protected virtual IEnumerator Init()
  {
    AdManager.ShowTip();
    yield return new WaitForSeconds(2);
    yield return battle.SetBattleStart();
    
    isDone = true;
  }

}
