using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using Galrarel;

public enum AreaState
{
	Start,
	Field,
	Battle,
	ClearDialog,
	Fail,
	Giveup
}

/// <summary>
/// Scene "03 area": one play of a story area with the main party. Start reports it to the server
/// and loads the field ("04 field") into this scene; FieldManager walks the cells, and a cell's
/// battle loads "05 battle" into the area until UnloadBattle. The field ends in ClearDialog,
/// Fail or Giveup.
/// </summary>
[Version("v4")]
public class AreaScene : FSMManager<AreaState>
{
	/// <summary>
	/// The area to play, set by Play before this scene loads.
	/// </summary>
	public static Area area { get; private set; }

	public AreaManager am;
	/// <summary>
	/// The number the server gave this play at its start; the end report names it.
	/// </summary>
	public int rno;
	public FieldManager field;
	public BattleManager battle;
	/// <summary>
	/// The battle of the current cell (null when it has none), set by the field on each cell.
	/// </summary>
	public BattleUnit battleInfo;
	public BattlePocket pocket;
	public Party party;
	public List<FieldCharacter> members = new List<FieldCharacter>();
	public AreaReport report = new AreaReport();
	public int monsterSkill;
	/// <summary>
	/// The new box's view, shown when the end drops a box.
	/// </summary>
	public PopupNewBox newBox;

	public static void Play(Area a)
	{
		area = a;
		SceneUtility.LoadScene(ReefScene.AREA, true);
	}

	protected override void InitializeState()
	{
		AddState(new AreaStateStart(this));
		AddState(new AreaStateField(this));
		AddState(new AreaStateBattle(this));
		AddState(new AreaStateClearDialog(this));
		AddState(new AreaStateLeave(this, AreaState.Fail, ReefScene.SELECT));
		AddState(new AreaStateLeave(this, AreaState.Giveup, ReefScene.NEWCHAR));
	}

	void Awake()
	{
		party = Reef.user.parties.mainParty;
		for (int i = 0; i < Party.MAX_MEMBER; i++) {
			if (party[i] != null) {
				members.Add(new FieldCharacter(party[i], string.Empty));
			}
		}
		pocket = new BattlePocket();
		pocket.Init(Reef.user.pocket);
		InitializeState();
	}

	void Start()
	{
		state = AreaState.Start;
	}

	void FixedUpdate()
	{
		UpdateState(Time.deltaTime);
	}

	/// <summary>
	/// Removes the battle scene; the field shows again. battle is kept: the field reads its
	/// result (BattleOut).
	/// </summary>
	public IEnumerator UnloadBattle()
	{
		yield return SceneManager.UnloadSceneAsync(ReefScene.BATTLE);
		field.SetActive(true);
	}
}
