/*
 * Sets up the player's side and the monsters, hides the main UI, and goes straight to LOADING at
 * the first check.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStatePrepare : BattleStateImpl
{
        public BattleStatePrepare(BattleManager battle)
                : base(battle, BattleState.PREPARE)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();
                battle.SetMe();
                battle.SetMonster();
                battle.mainUI.Hide(false);
        }

        public override bool OnCheck(ref BattleState state)
        {
                state = BattleState.LOADING;
                return true;
        }

}
