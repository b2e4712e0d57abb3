/*
 * Generic base for battle states: it stores the battle manager as its concrete type T and passes
 * the state id on to FSMBase.
 */
using System;
using UnityEngine;


[Version("v4")]
public class BattleStateBase<T> : Galrarel.FSMBase<BattleState>  where T : BattleManager
{
        protected T battle;

        public BattleStateBase(T battle, BattleState state) 
                : base(state) 
        {
                this.battle = battle;
        }
}
