/*
 * Handles victory: living allies turn to face the world origin, which is the centre cell of the
 * battle grid, and play Win. Every enemy object is hidden and the win UI is shown. After 2.0 of
 * stateTime the state moves to RESULT.
 */
using UnityEngine;

[Version("v4")]
public class BattleStateWin : BattleStateImpl
{
        public BattleStateWin(BattleManager battle)
        : base(battle, BattleState.WIN)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();

                foreach (var player in battle.ally.livingPlayers)
                {
                        player.cachedTransform.LookAt(Vector3.zero);
                        player.state = BattlePlayerState.Win;
                }

                foreach (var player in battle.enemy.players)
                {
                        player.SetActive(false);
                }

                battle.mainUI.OnBattleWin();
        }

        public override void OnUpdate(float delta)
        {
                base.OnUpdate(delta);
        }

        public override bool OnCheck(ref BattleState state)
        {
                if(stateTime > 2.0f)
                {
                        state = BattleState.RESULT;
                        return true;
                }

                return false;
        }
}
