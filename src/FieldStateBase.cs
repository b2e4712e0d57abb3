/*
 * Defines the state objects that FieldManager registers: a generic base that holds the manager,
 * FieldStateImpl with a camera snapshot and a movable flag, and one subclass per FieldState. Most
 * states start a coroutine in OnEnter that sets isDone, and OnCheck asks for no transition until
 * then, after which it writes the next state. The normal path is Init, FieldIn, CellEnter, then
 * either BattlePre, BattleIn and Battle when the cell has battle info, or CellInit and Cell. Cell
 * waits for FieldManager to switch to CellOut, which leads back to CellEnter, or to End. BattleOut
 * picks CellInit, Giveup or Fail from the battle result. End, Fail and Giveup hand the outcome to
 * scene.state.
 */
using UnityEngine;
using System.Collections;
using Galrarel;
using System;
using System.Collections.Generic;
using Protocols;

[Version("v4")]
public class FieldStateBase<T> :FSMBase<FieldState> where T :FieldManager
{
	protected T field;
	public FieldStateBase( T t,FieldState state ) 
		: base(state)
	{
		field = t;
	}
}

[Version("v4")]
public class FieldStateImpl :FieldStateBase<FieldManager>
{
	protected FieldCamera cam;
	/// <summary>
	/// Captured once in the constructor, that is during FieldManager.Awake. CellEnter, CellInit and
	/// BattleOut restore it, so every cell starts from the camera pose the field had when it was
	/// built.
	/// </summary>
	internal CamSettings initSettings;
	/// <summary>
	/// FieldManager.GoNext reads this flag from the current state. Only FieldStateCell sets it to
	/// true, in its Init, so moving is possible only from Cell once it has initialised.
	/// </summary>
	public bool movable;

	public FieldStateImpl( FieldManager field, FieldState state ) : base(field,state)
	{
		this.field = field;
		cam = field.camera;
		initSettings = new CamSettings (cam);
		movable = false;
	}
	public override void OnEnter ()
	{
		base.OnEnter ();
		// The camera handler is hidden on entering each state that calls this base. FieldStateCell
		// turns it back on, and states that skip base.OnEnter leave it unchanged.
		field.camHandler.gameObject.SetActive(false);
	}
}

[Version("v4")]
public class FieldStateWait : FieldStateImpl
{
	public FieldStateWait( FieldManager field ) : base(field,FieldState.Wait)
	{
	}
}

[Version("v4")]
public class FieldStateInit : FieldStateImpl
{
	bool isDone;
	public FieldStateInit( FieldManager field ) : base(field,FieldState.Init)
	{
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		
		isDone = false;
		// isDone turns true only after every party member has loaded, so OnCheck holds Init until
		// then.
		CoroutineRunner.Start (__Init ());

	}

	public override bool OnCheck (ref FieldState state)
	{
		// Returning false keeps the machine in this state. Writing state and returning true
		// requests the switch.
		if (isDone == false)
			return false;
		
		state = FieldState.FieldIn;
		return true;
	}

	IEnumerator __Init()
	{
        // The UI stays out of cell mode until FieldStateCell.Init turns it on.
        field.ui.isCell = false;

        yield return field.LoadParty ();

		isDone = true;
	}
}

[Version("v4")]
public class FieldStateFieldIn : FieldStateImpl
{
    bool isDone;
    bool isError;
    public FieldStateFieldIn(FieldManager field) : base(field, FieldState.FieldIn)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        isDone = false;
        isError = false;
        field.StartCoroutine(__Init());
    }

    public override bool OnCheck(ref FieldState state)
    {
        if (isDone == false)
            return false;
        
        state = FieldState.CellEnter;
        return true;
    }

	IEnumerator __Init()
	{
        field.ui.Init();
        // The run always starts at cell index 0. CellEnter's LoadCell promotes it to currentCell.
        field.nextCell = field.area.GetCell(0);

        yield return null;
        // isDone is set before the BGM switch, but both happen in the same coroutine step after
        // one frame.
        isDone = true;

        SoundControl.StopBgm(true);
        SoundControl.PlayBgm(field.area.bgm,true);
	}
}

[Version("v4")]
public class FieldStateCellEnter : FieldStateImpl
{
    bool isDone;
    bool isError;
    /// <summary>
    /// Always true here, so the choice of battle depends only on whether scene.battleInfo is
    /// non-null.
    /// </summary>
    bool enableBattle = true;
    public FieldStateCellEnter(FieldManager field) : base(field, FieldState.CellEnter)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Resets the camera to the pose captured at construction before the new cell loads.
        initSettings.SetProp(cam);

        isDone = false;
        isError = false;

        field.StartCoroutine( __Enter() );
    }

    public override bool OnCheck(ref FieldState state)
    {
        if (isDone == false)
            return false;

        if(enableBattle)
        {
            if(field.scene.battleInfo!=null)
            {
                state = FieldState.BattlePre;
                return true;
            }
        }
        
        state = FieldState.CellInit;
        return true;
    }

	IEnumerator __Enter()
	{
		yield return field.LoadCell();

		Cell cell = field.currentCell;
        // Looked up by the new cell's number after loading; a null result makes OnCheck pick
        // CellInit instead of BattlePre.
        field.scene.battleInfo = field.scene.am.GetBattle(cell.no);
		Reef.user.record.currentCellNo = field.currentCell.no;
		isDone=true;
	}
}

[Version("v4")]
public class FieldStateCellInit : FieldStateImpl
{
    bool isDone;
    bool isError;
    bool enableBattle = true;
    public FieldStateCellInit(FieldManager field) : base(field, FieldState.CellInit)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        initSettings.SetProp(cam);

        isDone = false;
        isError = false;

        field.StartCoroutine( __Init() );
    }

    public override bool OnCheck(ref FieldState state)
    {
        if (isDone == false)
            return false;

        state = FieldState.Cell;
        return true;
    }

	IEnumerator __Init()
	{
        field.fieldParty.ResetParty();

        // No fade-in on the last cell; FieldStateCell applies the same rule.
        if (!field.IsLast())
        {
            ReefScreen.FadeIn(null);        
        }

        yield return null;
        isDone=true;
	}
}

[Version("v4")]
public class FieldStateCell : FieldStateImpl
{
    bool inited;
    bool isError;
    bool bossClear;
    bool goTown;

	public FieldStateCell(FieldManager field) : base(field, FieldState.Cell)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        
        inited = false;
        isError = false;
        bossClear = false;
        goTown = false;
        // Fades back in over 0.3 seconds only when the screen is still faded out and this is not
        // the last cell.
        if (!field.IsLast() && ReefScreen.IsFadeOut())
        {
            ReefScreen.FadeIn(0.3f,null);
        }

        field.StartCoroutine(Init());
        field.camHandler.gameObject.SetActive(true);
    }

    /// <summary>
    /// Nothing happens until Init finishes. On the last cell the area ends at once. Otherwise auto
    /// play advances once stateTime reaches one second: at 0.4 it waits, and at 1.0 OnClickNext
    /// leads through GoNext and MoveCell to CellOut.
    /// </summary>
    public override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);

        if (inited == false)
            return;

        if (field.IsLast())
        {
            field.OnClickNext();
            return;
        }
        
        if (stateTime < 1.0f)
            return;

        if (field.isAutoPlay)
        {
            field.OnClickNext();
        }
    }

    /// <summary>
    /// Cell only leaves through OnCheck on isError. The normal exits are direct state assignments
    /// by MoveCell, OnClickNext or OnGiveup.
    /// </summary>
    public override bool OnCheck(ref FieldState state)
    {
        if (isError)
        {
            state = FieldState.Giveup;
            return true;
        }

        if (inited == false)
            return false;

        return false;
    }

    public override void OnExit()
    {
        field.ui.isCell = false;
    }

    IEnumerator Init()
    {
		yield return null;

        field.ui.isCell = true;
        field.ui.RefreshAreaDisplay();
        field.ui.RefreshAreaReward(field.scene.am);
        field.isAutoPlay = ReefPrefs.battleAuto;
        field.isMove = false;
        movable = true;
        // Waits for open dialogs to close before resetting stateTime, so auto play's one-second
        // delay counts from then.
        while(PopupDialog.working)
        {
            yield return null;
        }
        stateTime=0;
        inited = true;
    }
}

[Version("v4")]
public class FieldStateCellOut : FieldStateImpl
{
	CamSettings orgSettings;
	CamSettings targetSettings;
	bool isDone;
	Coroutine coroutine=null;

	public FieldStateCellOut(FieldManager field) : base(field,FieldState.CellOut)
	{
	}

	public override void OnEnter()
	{
		base.OnEnter();
		orgSettings = new CamSettings(cam);
		targetSettings = new CamSettings(new Vector3(0,1.5f,-3));

		isDone = false;
		CoroutineRunner.Start( __Init() );
	}

	public override void OnUpdate (float delta)
	{
		base.OnUpdate (delta);
	}

	public override bool OnCheck(ref FieldState state)
	{
		if (isDone == false)
			return false;
		
		state = FieldState.CellEnter;

		return true;
	}

	/// <summary>
	/// Moves the party forward, waits ReefDefine.CellOutDelay, then fades out. isDone comes after
	/// the fade, so CellEnter loads the next cell behind a dark screen.
	/// </summary>
	IEnumerator __Init()
	{
		field.MoveToward();

		yield return new WaitForSeconds(ReefDefine.CellOutDelay);

		yield return ReefScreen.FadeOut(null);
		
		isDone=true;
	}

    /// <summary>
    /// Stops party movement and run sound, cancels LeanTween tweens on the manager's GameObject,
    /// resets the field of view to 45, and restores the camera settings captured in OnEnter.
    /// </summary>
    public override void OnExit()
    {
        if (coroutine != null)
        {
            CoroutineRunner.Stop(coroutine);
            coroutine = null;
        }

        field.Stop();

        LeanTween.cancel(field.gameObject);
        FieldCamera.main.fieldOfView = 45f;
        field.StopRunSound();
        orgSettings.SetProp(cam);
    }
}

[Version("v4")]
public class FieldStateBattlePre : FieldStateImpl
{
    bool isDone;
    float life = 0.1f;

    public FieldStateBattlePre(FieldManager field) : base(field, FieldState.BattlePre)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        isDone = false;
        CoroutineRunner.Start( Init() );
    }

    public override bool OnCheck(ref FieldState state)
    {
        if (isDone == false)
            return false;

        state = FieldState.BattleIn;
        return true;
    }

    IEnumerator Init()
    {
        // Finishes immediately, so OnCheck moves on to BattleIn on its first poll after the
        // coroutine's first step.
        isDone = true;
        yield return null;
    }
}

[Version("v4")]
public class FieldStateBattleIn : FieldStateImpl
{
    Fader fader;
    public FieldStateBattleIn(FieldManager field) : base(field, FieldState.BattleIn)
    {
    }
    public override void OnEnter()
    {
        base.OnEnter();
        SoundControl.StopBgm(true);
    }

    /// <summary>
    /// Switches to Battle on the first check after the BGM stops.
    /// </summary>
    public override bool OnCheck(ref FieldState state)
    {
        state = FieldState.Battle;
        return true;
    }
}

[Version("v4")]
public class FieldStateBattle : FieldStateImpl
{
    public FieldStateBattle(FieldManager field) : base(field, FieldState.Battle)
    {
    }

    /// <summary>
    /// Skips base.OnEnter, so the camera handler keeps its previous state. This class defines no
    /// transition of its own.
    /// </summary>
    public override void OnEnter()
    {
    }
}

[Version("v4")]
public class FieldStateBattleOut : FieldStateImpl
{
    bool isDone;
    bool win;
    bool giveup;

    public FieldStateBattleOut(FieldManager field) : base(field, FieldState.BattleOut)
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        initSettings.SetProp(cam);

        isDone = false;
        win = false;
        giveup = false;

        // Players are reset and the field of view is set back to 45 before the battle result is
        // read.
        field.ResetPlayers();
        FieldCamera.main.fieldOfView = 45f;
        field.StartCoroutine(__Init());
    }

    /// <summary>
    /// Order of priority: a win returns to CellInit in the same cell with no reload, giveup goes to
    /// Giveup, and any other result goes to Fail.
    /// </summary>
    public override bool OnCheck(ref FieldState state)
    {
        if (isDone == false)
            return false;

        if (win)
        {
            state = FieldState.CellInit;
            return true;
        }
        if (giveup)
        {
            state = FieldState.Giveup;
            return true;
        }
        state = FieldState.Fail;
        return true;
    }

    public override void OnExit()
    {
        // The area BGM restarts on exit whatever the outcome.
        SoundControl.PlayBgm(field.area.bgm, true);
    }

    IEnumerator __Init()
    {
        field.isMove = false;

        BattleInfo battle = field.scene.battle.info;
        win = (battle.result == BattleResultType.Win);
        giveup = (battle.result == BattleResultType.Giveup);

        if (win)
        {
            // Only a win clears the battle recorded for this cell number.
            field.scene.am.ClearBattle(field.currentCell.no);
        }

        yield return null;
        isDone = true;
    }
}

[Version("v4")]
public class FieldStateEnd : FieldStateImpl
{
	public FieldStateEnd(FieldManager field) : base(field,FieldState.End){}
	
	/// <summary>
	/// Hands ClearDialog to the scene, hides the UI, disables the FieldCamera component, and then
	/// places the main camera at a fixed pose looking at (0,1,0).
	/// </summary>
	public override void OnEnter ()
	{
		field.scene.state = AreaState.ClearDialog;
        field.ui.SetActive(false);
        field.camera.enabled = false;
        Camera cam = FieldCamera.main;
        cam.transform.position = new Vector3(0, 0.3f,4);
		cam.transform.LookAt(new Vector3(0,1,0));	
	}
}

[Version("v4")]
public class FieldStateFail : FieldStateImpl
{
	public FieldStateFail(FieldManager field) : base(field,FieldState.Fail)
	{
	}

	public override void OnEnter()
	{
		field.scene.state = AreaState.Fail;
	}
}

[Version("v4")]
public class FieldStateGiveup : FieldStateImpl
{
	public FieldStateGiveup(FieldManager field) : base(field,FieldState.Giveup)
	{
	}

	public override void OnEnter()
	{
		field.scene.state = AreaState.Giveup;
	}
}
