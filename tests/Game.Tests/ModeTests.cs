using System;
using UnityEngine;
using Xunit;

// The battle modes' rules that no scene of src shows (the modes themselves run from the lobby in ModeJobTests and
// TowerTests).
[Collection("engine")]
public class ModeTests : IDisposable
{
    public ModeTests()
    {
        Play.Fresh();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
    }

    // No world boss scene is in src; of its rules the battle keeps one: giving up a world boss counts as a win.
    [Theory]
    [InlineData(BattleKind.WorldBoss, BattleResultType.Win)]
    [InlineData(BattleKind.Tower, BattleResultType.Giveup)]
    public void J54_GivingUpAWorldBossCountsAsAWin(BattleKind kind, BattleResultType result)
    {
        var battle = new GameObject("battle").AddComponent<BattleManager>();
        battle.info = new BattleInfo { kind = kind };
        battle.OnClickGiveup();
        Assert.Equal(result, battle.info.result);
        Assert.Equal(BattleState.EXIT, battle.state);
    }
}
