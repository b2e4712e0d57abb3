using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Battle manager of a colosseum match, which ColosseumLobby starts through Init once the match's
/// start is reported. Like the special dungeon's: it fights the rival's party, reports the end
/// with the items the pocket used, shows the result and goes back to the colosseum lobby.
/// </summary>
[Version("v4")]
public class ColosseumBattleManager : BattleManager
{
    private BattlePocket _pocket;

    public override BattlePocket pocket
    {
        get
        {
            if (_pocket == null)
            {
                _pocket = new BattlePocket();
                _pocket.Init(Reef.user.pocket);
            }
            return _pocket;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        _me = this;
    }

    protected override void InitializeState()
    {
        AddState(new BattleStateNone(this));
        AddState(new BattleStatePrepare(this));
        AddState(new BattleStateLoading(this));
        AddState(new BattleStateIntro(this));
        AddState(new BattleStateIntroEnd(this));
        AddState(new BattleStateInit(this));
        AddState(new BattleStateWaveStart(this));
        AddState(new BattleStateTurnInit(this));
        AddState(new BattleStateTurnEnd(this));
        AddState(new BattleStateCheckAction(this));
        AddState(new BattleStateActionStart(this));
        AddState(new BattleStateCommand(this));
        AddState(new BattleStateAction(this));
        AddState(new BattleStateActionEnd(this));
        AddState(new BattleStateCheckBattle(this));
        AddState(new BattleStateContinueWait(this));
        AddState(new BattleStateContinue(this));
        AddState(new BattleStateWaveEnd(this));
        AddState(new BattleStateWin(this));
        AddState(new BattleStateLose(this));
        AddState(new BattleStateGiveup(this));
        AddState(new Result(this));
        AddState(new Exit(this));
        AddState(new BattleStatePause(this));
        state = BattleState.NONE;
    }

    /// <summary>
    /// The arena has no continue (see BattleManager.no_continue): a wiped party loses.
    /// </summary>
    public override BattleState CheckGameEnd()
    {
        if (!enemy.isAllDead && ally.isAllDead)
        {
            info.result = BattleResultType.Lose;
            return BattleState.LOSE;
        }
        return base.CheckGameEnd();
    }

    /// <summary>
    /// The reply's colosseum info is kept as the match's result info. On an error the alarm's
    /// close leaves for the lobby.
    /// </summary>
    public IEnumerator SetBattleEnd()
    {
        yield return NetworkCheck.Check();
        SetColosseumBattleEndRequest req = Reef.SetColosseumBattleEnd(info);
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
        ((ColosseumBattleInfo)info).resultInfo = req.response.info;
    }

    public override void OnMonsterSkillTurn()
    {
    }

    public override int currentTurn
    {
        get { return (int)info.useTurn; }
    }

    /// <summary>
    /// Reports the end; a giveup leaves at once, any other end shows the result and waits for
    /// the result screen to set EXIT.
    /// </summary>
    class Result : BattleStateBase<ColosseumBattleManager>
    {
        bool exit;

        public Result(ColosseumBattleManager battle) : base(battle, BattleState.RESULT) { }

        public override void OnEnter()
        {
            base.OnEnter();
            exit = false;
            CoroutineRunner.Start(Init());
        }

        IEnumerator Init()
        {
            Time.timeScale = 1;
            yield return battle.SetBattleEnd();
            if (battle.info.result == BattleResultType.Giveup)
            {
                exit = true;
                yield break;
            }
            battle.OnUI(false);
            battle.cameraManager.SetGray(battle.info.result != BattleResultType.Win);
            if (battle.info.result == BattleResultType.Win)
            {
                battle.cameraManager.SetState(BattleCameraState.Result);
            }
            battle.resultUI.SetResult();
        }

        public override bool OnCheck(ref BattleState state)
        {
            if (exit)
            {
                state = BattleState.EXIT;
                return true;
            }
            return false;
        }
    }

    class Exit : BattleStateBase<ColosseumBattleManager>
    {
        public Exit(ColosseumBattleManager battle) : base(battle, BattleState.EXIT) { }

        public override void OnEnter()
        {
            base.OnEnter();
            CoroutineRunner.Start(Init());
        }

        IEnumerator Init()
        {
            if (!ReefScreen.IsFadeOut())
            {
                yield return ReefScreen.FadeOut(0.5f);
            }
            yield return new SetItemUsing().Work(battle.pocket);
            SoundControl.StopBgm(true);
            Time.timeScale = 1;
            SceneUtility.LoadScene(ReefScene.COLOSSEUM_LOBBY, false);
        }
    }
}
