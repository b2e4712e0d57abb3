/*
 * Handles defeat: every living ally plays the Lose state, the battle records the loss and the UI
 * shows the lose screen. After 2.0 of stateTime the state moves to RESULT. The update and exit
 * overrides only call the base.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateLose : BattleStateImpl
{
        public BattleStateLose(BattleManager battle)
        : base(battle, BattleState.LOSE)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();

                foreach (var player in battle.ally.livingPlayers)
                {
                        player.state = BattlePlayerState.Lose;
                }

                battle.SetLose();
                battle.mainUI.OnBattleLose();
        }

        public override void OnUpdate(float delta)
        {
                base.OnUpdate(delta);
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

        public override void OnExit()
        {
                base.OnExit();
        }
}
