/*
 * Ends the battle by surrender: every living ally switches to the Lose state, the battle records
 * the give-up, and after 2.0 of stateTime the state moves to RESULT.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateGiveup : BattleStateImpl
{
        public BattleStateGiveup(BattleManager battle)
        : base(battle, BattleState.GIVEUP)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();

                foreach (var player in battle.ally.livingPlayers)
                {
                        player.state = BattlePlayerState.Lose;
                }

                battle.SetGiveup();
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (stateTime > 2.0f)
                {
                        state = BattleState.RESULT;
                        return true;
                }

                return false;
        }
}
