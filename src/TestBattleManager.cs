/*
 * Runs a sandbox battle from inspector lists of ally and enemy character numbers and a map number.
 * Awake registers the instance and starts Loading. Loading sets paths, loads asset bundles, data
 * sheets, pools, the map and common effects, and creates a fresh BattleInfo, and only then moves
 * the state machine from NONE to PREPARE. The state list swaps in test subclasses for preparing
 * and ending, and CheckGameEnd sends any finished fight to EXIT.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Version = Galrarel.Version;

using UnityEngine.SceneManagement;

[Version("v4")]
public class TestBattleManager : BattleManager {
	// characters
	public List<string> allyCharacters;
	public List<string> enemyCharacters;
	public int mapNumber;
	public OptionInfo optionInfo;
	
	protected override void Awake() {
		base.Awake();
		
		// This is set after base.Awake, so BattleManager._me refers to this test manager once
		// Awake returns.
		BattleManager._me = this;
		Galrarel.CoroutineRunner.Start(Loading());
	}
	
	override protected void InitializeState() {
		AddState(new BattleStateNone(this));
		AddState(new TestBattleStatePrepare(this));
		AddState(new BattleStateLoading(this));
		AddState(new BattleStateIntro(this));
		AddState(new BattleStateIntroEnd(this));
		AddState(new BattleStateWaveStart(this));
		AddState(new BattleStateInit(this));
		AddState(new BattleStateTurnInit(this));
		AddState(new BattleStateTurnEnd(this));
		AddState(new BattleStateCheckAction(this));
		AddState(new BattleStateActionStart(this));
		AddState(new BattleStateCommand(this));
		AddState(new BattleStateAction(this));
		AddState(new BattleStateActionEnd(this));
		AddState(new BattleStateCheckBattle(this));
		AddState(new TestBattleStateEnd(this));
		AddState(new BattleStateWaveEnd(this));
		
		state = BattleState.NONE;
	}

	// WIN, LOSE and CONTINUE_WAIT are not registered here: a wiped side ends the fight at EXIT, which replays it.
	public override BattleState CheckGameEnd() {
		// Trace: a base result of CHECK_ACTION or WAVE_END passes through; CONTINUE_WAIT marks a
		// loss and then exits; any other result becomes EXIT.
		BattleState next = base.CheckGameEnd();
		if (next == BattleState.CHECK_ACTION || next == BattleState.WAVE_END) return next;
		if (next == BattleState.CONTINUE_WAIT) SetLose();
		return BattleState.EXIT;
	}
	
	// The sandbox has no area to count the monsters' skill turns, as the start battle has none.
	public override void OnMonsterSkillTurn() {
	}
	
	IEnumerator Loading() {
		Galrarel.PatchServer.uri = ReefSettings.patchServerUri;
		Galrarel.LocalPath.path = ReefSettings.localPath;
		Galrarel.DBPath.path = ReefSettings.localPath;
		
		Galrarel.GameString.Initialize();
		
		yield return StartCoroutine(Galrarel.AssetBundleManager.Initialize(ReefSettings.simulatorMode));
		// The sheets must be loaded before LoadMap reads MapSheet. info must exist before PREPARE
		// because TestBattleStatePrepare adds parties to it.
		yield return StartCoroutine(LoadDB());
		
		
		yield return Galrarel.ModelPool.Prepare();
		yield return Galrarel.ImagePool.Prepare();
		yield return Galrarel.EffectPool.Prepare();
		
		yield return LoadMap();
		yield return Galrarel.Singleton<EffectManager>.Instance.LoadCommonEffect();
		
		info = new BattleInfo();
		
		state = BattleState.PREPARE;
	}
	
	IEnumerator LoadDB() {
		Galrarel.DBHelper helper = new Galrarel.DBHelper();
		yield return helper.Initialize();
		
		List<Galrarel.IDataBox> list = new List<Galrarel.IDataBox>{
			JobSheet.sheet,
			ExpSheet.sheet,
			RankInfoSheet.sheet,
			EnhanceSheet.sheet,
			WorldSheet.sheet,
			FieldSheet.sheet,
			AreaSheet.sheet,
			MapSheet.sheet,
			ItemSheet.sheet,
			AreaItemRewardSheet.sheet,
			NormalItemRewardSheet.sheet,
			FixItemRewardSheet.sheet,
			
			CharacterSheet.sheet,
			CharacterDetailSheet.sheet,
			RandomMonGroupSheet.sheet,
			FixMonGroupSheet.sheet,
			
			EffectSheet.sheet,
			OptionSheet.sheet,
			SkillSheet.sheet,
			SkillDetailSheet.sheet,
			OpenLimitGroupSheet.sheet,
			ThrowobjectSheet.sheet,
			UserIconSheet.sheet
		};
		// Load comes before Init for each sheet, so Init can group the rows just read.
		for(int i = 0; i < list.Count; i++) {
			yield return list[i].Load(helper);
			list[i].Init();
		}
	}
	
	IEnumerator LoadMap() {
		// Unlike the viewer, this picks the map by mapNumber and unloads nothing first.
		MapData data = MapSheet.sheet.GetItem(mapNumber);
		yield return Galrarel.AssetBundleManager.LoadCachedLevel(data.bundle, data.res);
		
		Scene s = SceneManager.GetSceneByName(data.res);
		
		// Polls each frame until the loaded scene can be made active.
		while (!SceneManager.SetActiveScene(s)) {
			yield return null;
		}
	}
}
