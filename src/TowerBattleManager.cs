using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Battle manager of a tower floor, which TowerLobby starts through Init once the floor's start
/// is reported. Like the special dungeon's: it fights the floor's waves, reports the end (the
/// result and the floor) with the items the pocket used, shows the result and goes back to the
/// tower lobby.
/// </summary>
[Version("v4")]
public class TowerBattleManager : BattleManager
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
    /// On an error the alarm's close leaves for the lobby without a reward.
    /// </summary>
    public IEnumerator SetBattleEnd()
    {
        yield return NetworkCheck.Check();
        TowerBattleInfo tower = (TowerBattleInfo)info;
        SetTowerBattleEndRequest req = Reef.SetTowerBattleEnd(tower.floor, info.b_num, info.result, Reef.user.towerParty.idx);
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
        info.reward.gold = req.response.gold;
        info.reward.exp = req.response.exp;
        info.reward.item = req.response.listItem;
        if (info.result == BattleResultType.Win)
        {
            Reef.user.gameReporter.SetGameReport(GameReportType.TowerClearFloor, 1);
        }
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
    class Result : BattleStateBase<TowerBattleManager>
    {
        bool exit;

        public Result(TowerBattleManager battle) : base(battle, BattleState.RESULT) { }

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

    class Exit : BattleStateBase<TowerBattleManager>
    {
        public Exit(TowerBattleManager battle) : base(battle, BattleState.EXIT) { }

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
            SceneUtility.LoadScene(ReefScene.TOWER_LOBBY, false);
        }
    }
}
