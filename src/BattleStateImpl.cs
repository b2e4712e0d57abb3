/*
 * Binds BattleStateBase to BattleManager; each state in these files derives from it.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateImpl : BattleStateBase<BattleManager>
{
        public BattleStateImpl(BattleManager battle, BattleState state) 
                : base(battle, state)
        {
                this.battle = battle;
        }
}
