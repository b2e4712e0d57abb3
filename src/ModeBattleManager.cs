using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Battle manager of a mode fought from its own lobby (special dungeon, tower, colosseum), after the week dungeon's:
/// it fights the waves with the player's pocket, reports the end (SetBattleEnd) with the items the pocket used, shows
/// the result and goes back to the mode's lobby.
/// </summary>
public abstract class ModeBattleManager : BattleManager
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

    /// <summary>
    /// The lobby the battle goes back to.
    /// </summary>
    protected abstract string lobby { get; }

    /// <summary>
    /// Reports the end; on an error the alarm's close leaves for the lobby without a reward.
    /// </summary>
    public abstract IEnumerator SetBattleEnd();

    protected override void Awake()
    {
        base.Awake();
        _me = this;
    }

    /// <summary>
    /// The mode's PREPARE state: the plain one unless the mode reports its start there.
    /// </summary>
    protected virtual FSMBase<BattleState> PrepareState()
    {
        return new BattleStatePrepare(this);
    }

    protected override void InitializeState()
    {
        AddState(new BattleStateNone(this));
        AddState(PrepareState());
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
    class Result : BattleStateBase<ModeBattleManager>
    {
        bool exit;

        public Result(ModeBattleManager battle) : base(battle, BattleState.RESULT) { }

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

    class Exit : BattleStateBase<ModeBattleManager>
    {
        public Exit(ModeBattleManager battle) : base(battle, BattleState.EXIT) { }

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
            SceneUtility.LoadScene(battle.lobby, false);
        }
    }
}
