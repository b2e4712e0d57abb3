/*
 * Chooses the next step at once: with no turn player left the turn ends, a dead player skips
 * straight to ACTION_END, and any other player goes to ACTION_START.
 */
using UnityEngine;

[Version("v4")]
public class BattleStateCheckAction : BattleStateImpl
{
        public BattleStateCheckAction(BattleManager battle)
                :base(battle, BattleState.CHECK_ACTION)
        {
                
        }

        public override bool OnCheck(ref BattleState state)
        {
                var player = battle.turnManager.GetTurnPlayer();

                if (player == null)
                {
                        state = BattleState.TURN_END;
                        return true;
                }

                if (player.isDead)
                {
                        state = BattleState.ACTION_END;
                        return true;
                }

                state = BattleState.ACTION_START;
                return true;
        }
}
