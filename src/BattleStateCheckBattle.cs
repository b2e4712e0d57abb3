/*
 * Leaves at the first check, to whatever state battle.CheckGameEnd returns after each action.
 */
using UnityEngine;

[Version("v4")]
public class BattleStateCheckBattle : BattleStateImpl
{
        public BattleStateCheckBattle(BattleManager battle)
                : base(battle, BattleState.CHECK_BATTLE)
        {

        }

        public override bool OnCheck(ref BattleState state)
        {
                state = battle.CheckGameEnd();
                return true;
        }
}
