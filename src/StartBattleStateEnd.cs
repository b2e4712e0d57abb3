/*
 * EXIT state. On entry a coroutine turns off the damage camera and the battle cameras, then after
 * a short wait restores timeScale, hides the battle UI, opens the exit popup for the first ally
 * and stops the BGM.
 */
using Httper;
using Galrarel;
using System.Collections;
using UnityEngine;

public class StartBattleStateEnd : StartBattleStateImpl
{
    private bool isDone;

    public StartBattleStateEnd(StartBattleManager battle) : base(battle, BattleState.EXIT)
    {
    }

    public override void OnEnter()
    {
        isDone = false;
        CoroutineRunner.Start(Init());
    }

    public override bool OnCheck(ref BattleState state)
    {
        // Never reports a transition, so the battle stays in EXIT.
        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public IEnumerator Init()
    {
        ((BattleCameraManager)battle.cameraManager).dmgCam.gameObject.SetActive(false);
        battle.cameraManager.SetActive(false);
        // The wait runs in scaled time before timeScale is reset to 1, so the battle speed changes
        // how long it lasts.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;
        battle.OnUI(false);
        ((StartBattleUI)battle.mainUI).exitPopup.Init(battle.allyCharacters[0]);


        SoundControl.StopBgm(true);
    }
}
