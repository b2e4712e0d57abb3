/*
 * Exit state that fades out, applies item use from the battle pocket, stops the music, resets the
 * time scale to 1 and loads the week lobby scene.
 */
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

public class WeekBattleStateExit : WeekBattleStateImpl
{
  public WeekBattleStateExit(WeekBattleManager battle) : base(battle, BattleState.EXIT) {}

  public override void OnEnter()
  {
    base.OnEnter();
    CoroutineRunner.Start(_Init());
  }

  IEnumerator _Init()
  {
    // Skips the fade when the screen is already faded out.
    if (!ReefScreen.IsFadeOut())
      yield return ReefScreen.FadeOut(0.5f);
    
    yield return new SetItemUsing().Work(battle.pocket);
    SoundControl.StopBgm(true);
    Time.timeScale = 1;

    
    SceneUtility.LoadScene("09.1 week lobby", false);
    
  }

}
