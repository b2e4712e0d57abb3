/*
 * Drives one area run as a state machine. Awake registers this instance as the singleton and
 * builds one state object per FieldState, starting in Wait; FixedUpdate then advances the current
 * state every tick using RealTime.deltaTime. The states call back into this class to load the
 * party and each cell's map scene, to move the party, and to read shared fields such as area,
 * scene, nextCell and currentCell. Moving forward goes OnClickNext, then GoNext, then MoveCell,
 * which records nextCell and switches to CellOut; LoadCell later unloads the old level and
 * promotes nextCell to currentCell. Item use validates a pocket item, applies its worker to one or
 * all players and consumes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Galrarel;
using Protocols;

[Version("v4")]
public class FieldManager: FSMManager<FieldState>
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so the static me property is null before the first
	/// Awake and after destruction.
	/// </summary>
	protected static FieldManager _me;
	AreaScene m_scnee;
	float time;

	FieldCamera m_camera;
	public Area area;
	Cell m_currentCell;
	public Cell nextCell;
	/// <summary>
	/// Name of the scene loaded by the last LoadCell; the next LoadCell unloads it first. It is
	/// null before the first load.
	/// </summary>
	string currentLevel;
	public FieldParty fieldParty;
	FieldPoint	m_points;
	FieldGate	m_gates;
    public UIField ui;
	public RectTransform worldUI;
	public FieldHPBar hpbar;
	public Camera[] cams;
	bool autoPlay=false;
	PopupFieldEscape fieldEscape;
	public FieldCameraHandler camHandler;

	public static new FieldManager me
	{
		get	{	return _me; }
	}

	public AreaScene scene
    {
		get { return m_scnee; }
		set { m_scnee = value; }
    }
    

	/// <summary>
	/// Fourteen states are registered. Each FieldStateImpl constructor reads field.camera, so
	/// Camera.main must already carry a FieldCamera when Awake runs.
	/// </summary>
	protected override void InitializeState()
	{
		AddState(new FieldStateWait(this));
		AddState(new FieldStateInit(this));
		AddState(new FieldStateFieldIn(this));
		AddState(new FieldStateCellEnter(this));
		AddState(new FieldStateCellInit(this));
		AddState(new FieldStateCell(this));
		AddState(new FieldStateCellOut(this));
		AddState(new FieldStateBattlePre(this));
		AddState(new FieldStateBattleIn(this));
		AddState(new FieldStateBattle(this));
		AddState(new FieldStateBattleOut(this));
		AddState(new FieldStateEnd(this));
		AddState(new FieldStateFail(this));
		AddState(new FieldStateGiveup(this));
		
		state = FieldState.Wait;
	}
	
	protected virtual void Awake()
	{
		// The singleton is assigned before the states are built, so FieldManager.me already
		// returns this instance during state construction.
		_me = this;
		InitializeState();
	}

	void FixedUpdate()
	{
		UpdateState(RealTime.deltaTime);

		if (state < FieldState.CellEnter)
			return;
	}

	void OnDestroy()
	{
		_me = null;
		Destroy(ui);
	}

	void OnApplicationPause( bool pause )
	{
		// Pausing the app is handled like an escape press: the UI may consume it, otherwise the
		// give-up popup is shown.
		if(pause)
			OnEscape();
	}

	public FieldCamera camera
	{
		get
		{
			// Fetched lazily on first access. Unity's overloaded == reports a destroyed component
			// as null, so a destroyed camera is looked up again.
			if (m_camera == null)
				m_camera = Camera.main.GetComponent<FieldCamera>();

			return m_camera;
		}
	}
    public Cell oldCell
    {
        get;
        private set;
    }
    public Cell currentCell
    {
		get { return m_currentCell; }
		set {
            // oldCell always trails by one assignment; LoadCell assigns once per cell, so oldCell
            // is the previously loaded cell.
            oldCell = m_currentCell;
			m_currentCell = value;
		}
    }

	public int currentCellNo
	{
		get
		{
			// Returns 0 when no cell is loaded yet, so the first GoNext would request cell 1.
			if (currentCell == null)
				return 0;

			return currentCell.no;
		}
	}

	public bool isMove
	{
		set{ fieldParty.isMove=value; }
	}
	
	public FieldPoint points
	{
		get { return m_points; }
		private set
		{
			m_points = value;
		}
	}
	
	public FieldGate gates
	{
		get { return m_gates; }
		private set
		{
			m_gates = value;
		}
	}

	public BattlePocket pocket
	{
		get { return scene.pocket; }
	}

	public List<FieldCharacter> members
	{
		get { return scene.members; }
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}

	public bool IsLast()
	{
		// For example, with cellCount 5, a current cell numbered 5 is the last one, and any higher
		// number also counts as last.
		return currentCellNo >= area.detail.cellCount;
	}

	/// <summary>
	/// Acts only while the current state's movable flag is true, which only FieldStateCell sets.
	/// With currentCellNo 2 it asks the area for cell 3 and does nothing if there is none.
	/// </summary>
	public virtual void GoNext()
	{
		FieldStateImpl curState = (FieldStateImpl)current;
		if(curState.movable==false)
			return;
		
		int nextIdx = currentCellNo+1;

		if (area.GetCell(nextIdx) == null)
			return;
		
		MoveCell(nextIdx);
	}
	
	protected void MoveCell(int idx)
	{
		Cell cell = area.GetCell(idx);

		if (cell == null)
			return;

		// Only records the target and switches to CellOut; the scene swap happens later in
		// LoadCell, reached through CellOut and then CellEnter.
		nextCell = cell;

		state = FieldState.CellOut;
	}
	
	public IEnumerator LoadCell()
	{
		// The old level is unloaded before currentCell changes, so the previous map is gone before
		// the next one loads. nextCell must be set beforehand, which FieldStateFieldIn and
		// MoveCell do.
		if (string.IsNullOrEmpty(currentLevel) == false)
			yield return SceneManager.UnloadSceneAsync(currentLevel);

		currentLevel = null;
		currentCell = nextCell;
		nextCell = null;

		Debug.LogWarning("new cell : "+currentCell.idx);
		Debug.LogWarning("map : "+currentCell.map);

		MapData map = MapSheet.sheet.GetItem( currentCell.map );
		yield return AssetBundleManager.LoadCachedLevel(map.bundle , map.res );

		currentLevel = map.res;
		Scene s = SceneManager.GetSceneByName(currentLevel);
		// SetActiveScene keeps returning false until the loaded scene can be activated, so the
		// loop retries once per frame.
		while(SceneManager.SetActiveScene(s)==false)
		{
			yield return null;
		}
		Debug.LogWarning( SceneManager.GetActiveScene().name );

		// The FieldPoint is taken from the newly loaded scene, replacing the one from the previous
		// cell.
		points = FindObjectOfType<FieldPoint>();
	}

	public IEnumerator LoadParty()
	{
		// Members load one at a time, so players are added to fieldParty in the same order as
		// scene.members.
		int cnt = members.Count;
		for(int i=0; i<cnt; i++)
		{
			yield return LoadPlayer(members[i]);
		}
	}

	IEnumerator LoadPlayer(FieldCharacter @char)
	{
		bool isDone=false;
		// The flag plus the wait loop below keep this coroutine from finishing until the load
		// callback has actually run.
		yield return ReefUtil.LoadCharacter<FieldPlayer>(@char.character,(FieldPlayer player)=>
		{
			isDone=true;
			GameObject obj = player.gameObject;
			obj.SetLayer("Player",true);
			obj.transform.SetParent( fieldParty.transform, false );
			obj.transform.localScale = Vector3.one * @char.character.scaleUI;
			player.dir=(Direction)Dir.NORTH;
			player.transform.forward = player.transform.forward;
			player.character = @char;
			// Each player gets its own HP bar, parented under worldUI with worldPositionStays
			// false.
			FieldHPBar bar = Instantiate(hpbar);
			bar.Init(player);
			bar.cachedTransform.SetParent(worldUI,false);
			fieldParty.Add(player);
		});
		while( isDone==false )
			yield return new WaitForEndOfFrame();
	}

	public void ResetPlayers()
	{
		fieldParty.ResetParty();
	}

	public void MoveToward()
	{
		fieldParty.MoveToward();
	}

	public void PlayRunSound()
	{
		fieldParty.PlayRunSound();
	}

	public void Stop()
	{
		fieldParty.Stop();
	}

	public void StopRunSound()
	{
		fieldParty.StopRunSound();
	}

	public void OnClickNext()
	{
		// At the last cell this ends the area; otherwise it tries to move on. FieldStateCell calls
		// it itself on the last cell and in auto play.
		if (IsLast())
			state=FieldState.End;
		else
			GoNext();
	}

	public void OnClickBattlePocket()
	{
		ui.SetBattlePocket(true);
	}

	public void OnGiveup()
	{
		state = FieldState.Giveup;
	}

	public void OnPressCell(Cell target)
	{

	}

	public void	OnChangeUI(bool show)
	{
		ui.SetActive(show);
		
		int cnt = cams.Length;
		for(int i=0; i<cnt; i++)
		{
			// Every camera in cams is shown or hidden together with the UI.
			cams[i].gameObject.SetActive(show);
		}
	}

	public bool isAutoPlay
	{
		get
		{
			return autoPlay;
		}
		set
		{
			autoPlay = value;
			// Also stored in ReefPrefs.battleAuto, which FieldStateCell.Init reads back, so the
			// choice carries over to later cells.
			ReefPrefs.battleAuto = value;
		}
	}

	public void SetAutoPlay()
	{
		isAutoPlay = true;
		if( state==FieldState.Cell )
			current.stateTime=3f;
	}

	public void OffAutoPlay()
	{
		isAutoPlay = false;
	}

	public void OnEscape()
	{
		// The UI handles escape first; the popup only appears when the UI did not consume it, and
		// confirming it gives up.
		if (ui.OnEscape())
			return;
		
		if (fieldEscape == null )
			SystemLayer.ShowPopup(GameString.GetString("label_warning"),GameString.GetString("msg_area_escape"),
                ()=>
                {
                    OnGiveup();
                });    
	}

	/// <summary>
	/// Checks run in order: usable, not battle-only, target found in the party, a worker exists for
	/// optionNo, and the worker accepts the target. Only after every check passes is the report
	/// counted, the effect applied with optionVal, and the item consumed.
	/// </summary>
	public void OnUseItem(BattlePocketItem item, FieldCharacter to)
	{
		if (item == null)
			return;
		
		if(item.canUse == false)
		{
			Toast.Show(GameString.GetString("msg_pocket_used"),3f);
			return;
		}

		if(item.item.detail.onlyBattle > 0)
		{
			Toast.Show(GameString.GetString("msg_pocket_battleonly"),3f);
			return;
		}

		FieldPlayer player = fieldParty.Find(to);
		if (player == null)
			return;

		BattleItemWorker worker = BattleItemWorker.GetWorker(item.item.detail.optionNo);
		if (worker == null)
			return;

		if( worker.CanUseTarget(player)==false)
		{
			Toast.Show(GameString.GetString("msg_pocket_need_not"),3f);
			return;
		}

		scene.report.itemCnt++;
        Reef.user.gameReporter.SetGameReport(GameReportType.UseBattleItem, 1);
        worker.Work(player,item.item.detail.optionVal);
		
		pocket.UseItem(item.no);
	}

	/// <summary>
	/// Party-wide variant: the same first two checks, then the worker for optionNo is applied to
	/// every player without a CanUseTarget check, and the item is consumed once.
	/// </summary>
	public void OnUseItem(BattlePocketItem item)
	{
		if (item == null)
			return;
		
		if(item.canUse == false)
		{
			Toast.Show(GameString.GetString("msg_pocket_used"),3f);
			return;
		}

		if(item.item.detail.onlyBattle > 0)
		{
			Toast.Show(GameString.GetString("msg_pocket_battleonly"),3f);
			return;
		}

		foreach(FieldPlayer player in fieldParty.players)
		{
			BattleItemWorker worker = BattleItemWorker.GetWorker(item.item.detail.optionNo);
			if (worker == null)
				return;
				
			worker.Work(player,item.item.detail.optionVal);
		}
		pocket.UseItem(item.no);
	}

	public void SetAreaClear()
	{
		// Every party player switches to the win animation.
		foreach(FieldPlayer player in fieldParty.players)
		{
			player.SetAni(AniNo.Win);
		}
	}
}
