/*
 * Generic FSM state base that keeps a typed reference to its StartBattleManager for subclasses.
 */
using UnityEngine;


[Version("v4")]
public class StartBattleStateBase<T> : Galrarel.FSMBase<BattleState> where T : StartBattleManager
{
    protected T battle;

    public StartBattleStateBase(T battle, BattleState state) : base(state)
    {
        this.battle = battle;
    }
}
