/*
 * Closes the round through battle.EndTurn and moves at once to TURN_INIT; together with
 * CHECK_ACTION this forms the turn loop.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateTurnEnd : BattleStateImpl
{
        public BattleStateTurnEnd(BattleManager battle)
                : base(battle, BattleState.TURN_END)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();

                battle.EndTurn();
        }

        public override bool OnCheck(ref BattleState state)
        {
                state = BattleState.TURN_INIT;
                return true;
        }
}
