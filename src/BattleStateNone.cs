/*
 * Placeholder state whose overrides only forward to the base, so it adds no behaviour and no
 * transition of its own.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateNone : BattleStateImpl
{
        public BattleStateNone(BattleManager battle) 
                : base(battle, BattleState.NONE)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
        }

        public override void OnUpdate(float delta)
        {
                base.OnUpdate(delta);
        }

        public override bool OnCheck(ref BattleState state)
        {
                return base.OnCheck(ref state);
        }

        public override void OnExit()
        {
                base.OnExit();
        }
}
