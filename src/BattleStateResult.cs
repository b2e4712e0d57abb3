using System;
using UnityEngine;

[Version("v4")]
public class BattleStateResult : BattleStateImpl
{
        public BattleStateResult(BattleManager battle)
                : base(battle, BattleState.RESULT)
        {

        }

        public override bool OnCheck(ref BattleState state)
        {
                // Always passes straight to EXIT.
                state = BattleState.EXIT;
                return true;
        }
}
