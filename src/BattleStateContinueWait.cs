/*
 * Greys and blurs the battle view and shows the continue UI; it has no OnCheck override, so it
 * names no next state of its own.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateContinueWait : BattleStateImpl
{
        public BattleStateContinueWait(BattleManager battle) 
                : base(battle, BattleState.CONTINUE_WAIT)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                battle.cameraManager.SetGray(true);
                battle.cameraManager.SetBlur(true);
                battle.SetContinueUI();
        }
}
