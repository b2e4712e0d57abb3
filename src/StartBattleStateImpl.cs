/*
 * Non-generic state base that fixes the manager type to StartBattleManager for the StartBattle
 * states.
 */
using UnityEngine;


[Version("v4")]
public class StartBattleStateImpl : StartBattleStateBase<StartBattleManager>
{
    public StartBattleStateImpl(StartBattleManager battle, BattleState state) : base(battle, state)
    {
        this.battle = battle;
    }
}
