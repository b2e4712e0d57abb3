using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Battle manager of the special dungeon, which SpecialLobby starts through Init. Like the week
/// dungeon's: it reports the start to the server (the reply's b_num names the run), fights the
/// waves of the dungeon's monster groups, reports the end (status 2 for a win, 3 otherwise) with
/// the items the pocket used, shows the result and goes back to the special lobby.
/// </summary>
[Version("v4")]
public class SpecialBattleManager : ModeBattleManager
{
    protected override string lobby
    {
        get { return "10.1 special lobby"; }
    }

    protected override Galrarel.FSMBase<BattleState> PrepareState()
    {
        return new Prepare(this);
    }

    SpecialBattleInfo special
    {
        get { return (SpecialBattleInfo)info; }
    }

    public IEnumerator SetBattleStart()
    {
        yield return NetworkCheck.Check();
        SetSpecialInfoStartRequest req = Reef.SetSpecialInfoStart(special.dno, special.ano);
        yield return req;
        if (req.isError)
        {
            yield return SessionCheck.Check(req.errorCode);
            SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
            {
                state = BattleState.EXIT;
            });
            yield break;
        }
        info.b_num = req.response.b_num;
    }

    /// <summary>
    /// On an error the alarm's close leaves for the lobby without a reward.
    /// </summary>
    public override IEnumerator SetBattleEnd()
    {
        yield return NetworkCheck.Check();
        SetSpecialInfoEndRequest req = Reef.SetSpecialInfoEnd(info.b_num, info.result == BattleResultType.Win ? 2 : 3);
        yield return req;
        if (req.isError)
        {
            yield return SessionCheck.Check(req.errorCode);
            SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
            {
                state = BattleState.EXIT;
            });
            yield break;
        }
        info.reward = new BattleReward();
        info.reward.item = req.response.items;
        GetReward();
    }

    class Prepare : BattleStateBase<SpecialBattleManager>
    {
        bool isDone;

        public Prepare(SpecialBattleManager battle) : base(battle, BattleState.PREPARE) { }

        public override void OnEnter()
        {
            base.OnEnter();
            isDone = false;
            battle.SetMe();
            battle.SetMonster();
            battle.mainUI.Hide(false);
            CoroutineRunner.Start(Init());
        }

        IEnumerator Init()
        {
            yield return battle.SetBattleStart();
            isDone = true;
        }

        public override bool OnCheck(ref BattleState state)
        {
            if (isDone)
            {
                state = BattleState.LOADING;
                return true;
            }
            return false;
        }
    }
}
