/*
 * Resumes the battle after a continue. It plays a sound, revives every ally with 1.0, lifts the
 * grey and blur set by CONTINUE_WAIT, and after 2.0 of stateTime returns to CHECK_ACTION.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateContinue : BattleStateImpl
{
        public BattleStateContinue(BattleManager battle)
                :base(battle, BattleState.CONTINUE)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();

                Galrarel.SoundControl.PlayFxs("31017");

                //Revive
                battle.ally.ReviveAllPlayer(1.0f);

                battle.cameraManager.SetGray(false);
                battle.cameraManager.SetBlur(false);
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (stateTime > 2.0f)
                {
                        state = BattleState.CHECK_ACTION;
                        return true;
                }

                return false;
        }
}
