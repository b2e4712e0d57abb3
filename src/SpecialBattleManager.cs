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
public class SpecialBattleManager : BattleManager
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
        AddState(new Prepare(this));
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
            Toast.Show(req.displayError, 3f);
            yield break;
        }
        info.b_num = req.response.b_num;
    }

    /// <summary>
    /// On an error the alarm's close leaves for the lobby without a reward.
    /// </summary>
    public IEnumerator SetBattleEnd()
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

    public override void OnMonsterSkillTurn()
    {
    }

    public override int currentTurn
    {
        get { return (int)info.useTurn; }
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

    /// <summary>
    /// Reports the end; a giveup leaves at once, any other end shows the result and waits for
    /// the result screen to set EXIT.
    /// </summary>
    class Result : BattleStateBase<SpecialBattleManager>
    {
        bool exit;

        public Result(SpecialBattleManager battle) : base(battle, BattleState.RESULT) { }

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

    class Exit : BattleStateBase<SpecialBattleManager>
    {
        public Exit(SpecialBattleManager battle) : base(battle, BattleState.EXIT) { }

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
            SceneUtility.LoadScene("10.1 special lobby", false);
        }
    }
}
