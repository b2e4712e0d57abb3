/*
 * Prepares a new round through battle.InitTurn and moves at once to CHECK_ACTION, which then takes
 * the queued players in turn.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateTurnInit : BattleStateImpl
{
        public BattleStateTurnInit(BattleManager battle)
                : base(battle, BattleState.TURN_INIT)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                battle.InitTurn();
        }

        public override bool OnCheck(ref BattleState state)
        {
                state = BattleState.CHECK_ACTION;
                return true;
        }
}
