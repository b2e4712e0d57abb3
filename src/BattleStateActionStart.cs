/*
 * Makes the next queued player the turn player, removes it from the turn manager's queue and shows
 * it in the UI.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateActionStart : BattleStateImpl
{
        BattlePlayer player;

        public BattleStateActionStart(BattleManager battle)
                :base(battle, BattleState.ACTION_START)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                player = battle.SetTurnPlayer();
                battle.turnManager.Dequeue();
                battle.mainUI.SetTurnPlayer(player);
        }

        /// <summary>
        /// A stunned player skips COMMAND and ends its action; any other player goes to COMMAND at
        /// the first check.
        /// </summary>
        public override bool OnCheck(ref BattleState state)
        {
                if(player.stun)
                {
                        state = BattleState.ACTION_END;
                        return true;
                }

                state = BattleState.COMMAND;
                return true;
        }
}
