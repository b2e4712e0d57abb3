/*
 * Generic battle state base that keeps a typed reference to its week battle manager.
 * WeekBattleStateImpl fixes that type, so the week states need no type argument.
 */
using UnityEngine;

using Galrarel;
using UI;

[Version("v4")]
public class WeekBattleStateBase<T>: FSMBase<BattleState> where T : WeekBattleManager
{
  protected T battle;
  
  public WeekBattleStateBase(T battle, BattleState state) : base(state)
  {
    this.battle = battle;
  }
}

public class WeekBattleStateImpl: WeekBattleStateBase<WeekBattleManager>
{
  public WeekBattleStateImpl(WeekBattleManager battle, BattleState state) : base(battle, state)
  {
    this.battle = battle;
  }
}
