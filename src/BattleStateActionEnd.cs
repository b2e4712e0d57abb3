/*
 * Closes the turn player's action. A guarding player's entry is removed from the turn manager, the
 * turn player is cleared from both battle and UI, and after 0.2 of stateTime the state moves to
 * CHECK_BATTLE.
 */
using UnityEngine;

[Version("v4")]
public class BattleStateActionEnd : BattleStateImpl
{
        /// <summary>
        /// The delay before CHECK_BATTLE, measured against stateTime.
        /// </summary>
        float life = 0.2f;
        public BattleStateActionEnd(BattleManager battle)
                : base(battle, BattleState.ACTION_END)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();

                var player = battle.turnPlayer;
                if (player != null && player.guard)
                {
                        battle.turnManager.RemoveActionItem(player);
                }

                battle.ClearTurnPlayer();
                battle.mainUI.SetTurnPlayer(null);
                battle.EndAction();
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (stateTime > life)
                {
                        state = BattleState.CHECK_BATTLE;
                        return true;
                }
                return false;
        }

}
