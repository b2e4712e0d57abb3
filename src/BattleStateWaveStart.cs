/*
 * Opens a wave: resets guards through InitGuard, shows the wave UI, and after 1.0 of stateTime
 * moves to TURN_INIT.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateWaveStart : BattleStateImpl
{
        public BattleStateWaveStart(BattleManager battle)
                :base(battle, BattleState.WAVE_START)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                
                battle.InitGuard();
                battle.mainUI.OnWaveUI();
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (stateTime > 1.0f)
                {
                        state = BattleState.TURN_INIT;
                        return true;
                }

                return false;
        }
}
