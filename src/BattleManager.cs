/*
 * Runs one battle as a finite-state machine. Awake registers every BattleState handler and starts
 * in NONE, Init stores the BattleInfo and moves to PREPARE, and Update ticks the current state
 * each frame. Its public methods are the battle's steps: building the two BattleUsers and their
 * teams, StartBattle, choosing the turn player, skill, target or item, applying attacks, heals and
 * options, and checking for the end. Per-turn choices live in turnPlayer, turnTarget, turnSkill
 * and turnItem until ClearTurnPlayer resets them. Outcomes go into info.result, rewards come from
 * info.reward, and the continue popup moves the state to CONTINUE or LOSE.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Galrarel;

	[Version("v4")]
	public class BattleManager : FSMManager<BattleState>
	{
		/// <summary>
		/// Set in Awake, so me returns the most recently awakened manager.
		/// </summary>
		protected static BattleManager _me;
		protected AreaScene m_area;
		private BattleInfo m_info;
		private ICameraManager m_cameraManager;
		public bool pause;

		public BattleTeam ally;
		public BattleTeam enemy;

		private Transform m_cachedTransform;
		public IBattleUI mainUI;
		public RectTransform worldUI;
		public RectTransform dmgUI;
		public IBattleResultUI resultUI;
		public GameObject blackGround;
		/// <summary>
		/// Built once in Awake by BattlePosition.MakeGrid.
		/// </summary>
		public BattlePosition[,] positions;
		public IBattleTurnManager turnManager;

		public float battleSpeed;
		public GameObject waveEffectPref;

		private BattleCameraType _cameraType;

		/// <summary>
		/// Filled by AddUser according to isMe. GetMe and GetMonster return these two fields.
		/// </summary>
		protected BattleUser user;
		protected BattleUser monster;

		/// <summary>
		/// Hold the current turn's choices; ClearTurnPlayer sets all four back to null.
		/// </summary>
		[HideInInspector] public BattlePlayer turnPlayer;
		[HideInInspector] public BattlePlayer turnTarget;
		[HideInInspector] public BattleSkill turnSkill;
		[HideInInspector] public BattlePocketItem turnItem;

		public BattleSkillEffect skillEffect;

		//##############################################################################################################################
		//#1. 초기화
		//##############################################################################################################################

		public static BattleManager me
		{
			get { return _me; }
		}

		//본 배틀로 떠나기 직전에 셋팅하는 값들
		public AreaScene area
		{
			get { return m_area; }
			set { this.m_area = value; }
		}

		public BattleInfo info
		{
			get { return m_info; }
			set { this.m_info = value; }
		}

		/// <summary>
		/// Fetched from BattleCameraManager.me on first access and cached. If that is still null,
		/// the lookup is repeated on the next access.
		/// </summary>
		public ICameraManager cameraManager
		{
			get
			{
				if (m_cameraManager == null)
				{
					m_cameraManager = BattleCameraManager.me;
				}
				return m_cameraManager;
			}
		}

		//##############################################################################################################################

		public Transform cachedTransform
		{
			get
			{
				if (this.m_cachedTransform == null)
				{
					this.m_cachedTransform = transform;
				}
				return this.m_cachedTransform;
			}
		}

		public bool isAttackingPlayer
		{
			get
			{
				return ally.isAttackingPlayer || enemy.isAttackingPlayer;
			}
		}

		#region FSMCycle

		/// <summary>
		/// Each state is registered once. The machine then sits in NONE until Init moves it to
		/// PREPARE.
		/// </summary>
		protected override void InitializeState()
		{
			AddState(new BattleStateNone(this));

			AddState(new BattleStatePrepare(this));
			AddState(new BattleStateLoading(this));
			AddState(new BattleStateIntro(this));
			AddState(new BattleStateBossIntro(this));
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
			AddState(new BattleStatePause(this));

			AddState(new BattleStateWin(this));
			AddState(new BattleStateLose(this));
			AddState(new BattleStateGiveup(this));
			AddState(new BattleStateResult(this));
			AddState(new BattleStateExit(this));

			state = BattleState.NONE;
		}

		/// <summary>
		/// _me is assigned before states are created, so anything reading me during state setup
		/// finds this instance.
		/// </summary>
		protected virtual void Awake()
		{
			_me = this;
			InitializeState();
			positions = BattlePosition.MakeGrid();
		}

		public virtual void Init(BattleInfo info)
		{
			this.info = info;
			this.state = BattleState.PREPARE;
		}

		protected virtual void Update()
		{
			// The state machine advances before input is read each frame. Escape does nothing
			// during a forced tutorial, and the battle UI handles it only if MainUI.OnEscape
			// returns false.
			UpdateState(RealTime.deltaTime);

			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (Reef.user.tutorialMgr.isForce)
				{
					return;
				}
				if (!MainUI.OnEscape())
				{
					mainUI.OnEscape();
				}
			}
		}

		protected virtual void OnApplicationPause(bool pause)
		{
			if (Reef.user.tutorialMgr.tutorial_no == 1)         // 1123 : 전투 튜토리얼이면 넘어가도록 수정
			{
				return;
			}

			// On resume, the menu is opened and stored pocket prefs are cleared; on pause, the
			// pocket is saved to prefs.
			if (!pause)
			{
				mainUI.ShowMenu(true);
				mainUI.OnEscape();
				BattlePocket.CleanPrefs();
			}
			else
			{
				pocket.SavePrefs();
			}
		}

		/// <summary>
		/// Saves pocket prefs on quit, but only when an area pocket exists.
		/// </summary>
		private void OnApplicationQuit()
		{
			if (pocket != null)
			{
				pocket.SavePrefs();
			}
		}

		#endregion FSMCycle

		//##############################################################################################################################
		//#2. 배틀관련 프로시져
		//##############################################################################################################################

		public virtual IEnumerator InitBattleTeam()
		{
			yield return InitAllyTeam();
			yield return InitEnemyTeam();
		}

		/// <summary>
		/// The team is built from the single user returned by GetMe, so SetMe must have run first.
		/// </summary>
		protected virtual IEnumerator InitAllyTeam()
		{
			this.ally = new BattleTeam();
			this.ally.isAlly = true;
			List<BattleUser> allyUser = new List<BattleUser>();
			allyUser.Add(this.GetMe());
			yield return this.ally.InitTeam(allyUser);
		}

		protected virtual IEnumerator InitEnemyTeam()
		{
			this.enemy = new BattleTeam();
			this.enemy.isAlly = false;
			List<BattleUser> enemyUser = new List<BattleUser>();
			enemyUser.Add(GetEnemy());
			yield return this.enemy.InitTeam(enemyUser);
		}

		public void SetEnemy()
		{
			ally.SetEnemy(enemy);
			enemy.SetEnemy(ally);
		}

		/// <summary>
		/// Time.timeScale is global in Unity, so this speeds up or slows every scaled-time system,
		/// not only the battle.
		/// </summary>
		public virtual void SetBattleSpeed(float speed)
		{
			battleSpeed = speed;
			Time.timeScale = speed;
		}

		/// <summary>
		/// False when no user has been created yet.
		/// </summary>
		public bool isAuto
		{
			get {
				if (GetMe() == null)
				{
					return false;
				}
				return GetMe().auto;
			}
		}

		/// <summary>
		/// Saves the choice to prefs and switches control type. GetMe must already return a user.
		/// </summary>
		public void SetAuto(bool auto)
		{
			BattleUser me = GetMe();
			ReefPrefs.battleAuto = auto;
            me.controlType = auto ? ControlType.Auto : ControlType.Manual;
		}

		public void ChangeAI(BattleAi ai)
		{
			ReefPrefs.battleAi = ai;
			ally.battleAi = ai;
		}

		/// <summary>
		/// Resets the turn count, applies the saved speed and auto setting, and either creates the
		/// turn manager or resets it before clearing it. Living allies and then living enemies are
		/// loaded, set to Idle and queued for turns. Dead allies are loaded but hidden in the Out
		/// state and get no turns; dead enemies are not touched here.
		/// </summary>
		public virtual void StartBattle()
		{
			//초기화
			info.useTurn = 0;
			OnUI(true);
			SetBattleSpeed(ReefPrefs.battleSpeed);
			SetAuto(ReefPrefs.battleAuto);
			mainUI.SetTeamUI(ally);
			mainUI.SetTeamUI(enemy);

			if (turnManager == null)
			{
				turnManager = new NormalTurnManager(this);
			}
			else
			{
				turnManager.Reset();
			}
			turnManager.Clear();

			foreach (BattlePlayer p in ally.livingPlayers)
			{
				p.SetActive(true);
				p.unit.Load(p);
				p.state = BattlePlayerState.Idle;
				p.unit.OnStart(p);
				p.battleOption.OnStart();
				turnManager.AddPlayer(p);
			}
			foreach (BattlePlayer p in enemy.livingPlayers)
			{
				p.SetActive(true);
				p.unit.Load(p);
				p.state = BattlePlayerState.Idle;
				p.unit.OnStart(p);
				p.battleOption.OnStart();
				turnManager.AddPlayer(p);
			}
			foreach (BattlePlayer p in ally.deadPlayers)
			{
				p.SetActive(false);
				p.unit.Load(p);
				p.state = BattlePlayerState.Out;
			}
		}

		/// <summary>
		/// Commits every ally unit, dead ones included.
		/// </summary>
		public virtual void EndBattle()
		{
			foreach (BattlePlayer p in ally.players)
			{
				p.unit.Commit(p);
			}
		}

		/// <summary>
		/// The turn manager returns the new turn count, which replaces info.useTurn.
		/// </summary>
		public void InitTurn()
		{
			info.useTurn = turnManager.InitTurn();
		}

		public void EndAction()
		{
			CleanOption();
		}

		/// <summary>
		/// Runs turn-end option hooks for living players on both sides, then clears options the
		/// same way EndAction does.
		/// </summary>
		public void EndTurn()
		{
			foreach (BattlePlayer player in ally.livingPlayers)
			{
				player.battleOption.OnTurnEnd();
			}
			foreach (BattlePlayer player in enemy.livingPlayers)
			{
				player.battleOption.OnTurnEnd();
			}
			CleanOption();
		}

		public void CleanOption()
		{
			foreach (BattlePlayer player in ally.livingPlayers)
			{
				player.CleanOptions();
			}
			foreach (BattlePlayer player in enemy.livingPlayers)
			{
				player.CleanOptions();
			}
		}

		//보상 지급
		public void GetReward()
		{
			User user = Reef.user;
			user.UseMoney(info.reward.moneyType, -info.reward.gold);
			foreach (BattlePlayer me in ally.livingPlayers)
			{
				me.unit.AddExp(info.reward.exp);
			}
			if (info.reward.item.Count > 0)
			{
				foreach (ItemResponse item in info.reward.item)
				{
					user.inventory.AddOrUpdateItem(item);
				}
				NewCharacterManager.CheckNewCore(info.reward.item, true);
			}
		}

		//##############################################################################################################################
		//UI
		//##############################################################################################################################

		public virtual void ShowTurnoverUI(bool val)
		{
			mainUI.ShowTurnoverUI(val);
		}

		//UI 활성
		public void OnUI(bool val)
		{
			mainUI.OnControlUI(val);
		}

		//아이템 사용
		public void OnClickItem(int slotNumber)
		{
		}

		//포기하기버튼을 들렀을때의 핸들러
		public virtual void OnClickGiveup()
		{
			if (info.kind == BattleKind.WorldBoss)
			{
				info.result = BattleResultType.Win;
			}
			else
			{
				info.result = BattleResultType.Giveup;
			}
			state = BattleState.EXIT;
		}

		public void OnDamagedPanel()
		{
			mainUI.OnDamagedPanel();
		}

		public void OnCriticalPanel()
		{
			mainUI.OnCriticalPanel();
		}

		//##############################################################################################################################
		//##CameraWork
		//##############################################################################################################################

		public BattleCameraType cameraType
		{
			get { return _cameraType; }
			set { _cameraType = value; }
		}

		public void OnClickChangeView()
		{
			SetChangeBattleCamera();
		}

		public void InitCameraType()
		{
			cameraType = ReefPrefs.battleCameraType;
		}

		public void InitBattleCamera()
		{
			cameraManager.SetState(BattleCameraState.Init);
		}

		/// <summary>
		/// normal maps to the Action camera state; any other type maps to Fix.
		/// </summary>
		public void SetBattleCamera()
		{
			if (cameraType == BattleCameraType.normal)
			{
				cameraManager.SetState(BattleCameraState.Action);
			}
			else
			{
				cameraManager.SetState(BattleCameraState.Fix);
			}
		}

		/// <summary>
		/// Toggles between the two types and saves the new choice to prefs.
		/// </summary>
		public void SetChangeBattleCamera()
		{
			if(cameraType == BattleCameraType.normal)
            {
				cameraType = BattleCameraType.top_fix;
			}
			else
            {
				cameraType = BattleCameraType.normal;
			}
			ReefPrefs.battleCameraType = cameraType;
		}

		//#1---------------------------
		public BattleUser AddUser(bool isMe)
		{
			BattleUser user = new BattleUser(this, isMe);
			if (isMe)
			{
				this.user = user;
			}
			else
			{
				this.monster = user;
			}
			return user;
		}

		//#2---------------------------
		public IEnumerator InitUsers()
		{
			yield return user.InitPlayers();
			yield return monster.InitPlayers();
		}

		/// <summary>
		/// Starts the player on manual control and queues every ally party before Build.
		/// StartBattle's SetAuto later replaces the control type with the saved preference.
		/// </summary>
		public virtual void SetMe()
		{
			user = AddUser(true);
			user.controlType = ControlType.Manual;
			foreach (BattleParty p in info.team)
			{
				user.nextParties.Add(p);
			}
			user.Build();
		}

		/// <summary>
		/// The monster side is always automatic and queues info.enemy in order.
		/// </summary>
		public virtual void SetMonster()
		{
			monster = AddUser(false);
			monster.controlType = ControlType.Auto;
			foreach (BattleParty p in info.enemy)
			{
				monster.nextParties.Add(p);
			}
			monster.Build();
		}

		public virtual BattleUser GetMe()
		{
			return user;
		}

		public BattleUser GetMonster()
		{
			return monster;
		}

		public virtual BattleUser GetEnemy()
		{
			return GetMonster();
		}

		/// <summary>
		/// Read through area, so area must be set before any pocket use.
		/// </summary>
		public virtual BattlePocket pocket
		{
			get
			{
				return area.pocket;
			}
		}

		//-------------------------------------

		public BattlePlayer SetTurnPlayer()
		{
			turnPlayer = turnManager.GetTurnPlayer();
			if ((Object)turnPlayer == null)
			{
				return null;
			}
			turnPlayer.team.fighter = turnPlayer;
			if (turnPlayer.isAlly)
			{
				cameraManager.SetPlayer(turnPlayer);
			}
			else
			{
				cameraManager.SetTarget(turnPlayer);
			}
			turnPlayer.guard = false;
			turnPlayer.battleOption.OnAction();
			return turnPlayer;
		}

		/// <summary>
		/// When an enemy acts on an ally, the ally gets the player camera; every other pairing sets
		/// the target camera.
		/// </summary>
		public void SetTurnTarget(BattlePlayer target)
		{
			turnTarget = target;
			if (!turnPlayer.isAlly && turnTarget.isAlly)
			{
				cameraManager.SetPlayer(turnTarget);
			}
			else
			{
				cameraManager.SetTarget(turnTarget);
			}
		}

		public void ClearTurnPlayer()
		{
			turnPlayer = null;
			turnTarget = null;
			turnSkill = null;
			turnItem = null;
		}

		public void SetDefaultTurnSkill()
		{
			SetTurnSkill(turnPlayer.GetSkill(0));
		}

		/// <summary>
		/// All target symbols are cleared before the ones valid for the new skill are lit, so no
		/// symbols remain from an earlier choice.
		/// </summary>
		public void SetTurnSkill(BattleSkill skill)
		{
			turnSkill = skill;
			SetTargetOff();
			SetTargetOn(turnPlayer, turnSkill);
		}

		public void SetTurnItem(BattlePocketItem item)
		{
			turnItem = item;
		}

		/// <summary>
		/// Each use starts at combo 1 with endSkill cleared. turnSkill and turnTarget must already
		/// be set.
		/// </summary>
		public void ApplyTurnSkill()
		{
			turnSkill.combo = 1;
			turnSkill.endSkill = false;
			turnSkill.SetTarget(turnTarget);
			turnPlayer.currentSkill = turnSkill;
		}

		public void ApplyTurnItem()
		{
			OnItem(turnItem);
		}

		/// <summary>
		/// A guarding player is ready without a skill or target; otherwise it needs both.
		/// </summary>
		public bool IsReadyToAction()
		{
			if (turnPlayer.guard)
			{
				return true;
			}
			return turnSkill != null && turnTarget != null;
		}

		public void SetTargetOff()
		{
			foreach (BattlePlayer player in ally.livingPlayers)
			{
				player.dynamicUi.OnSymbol(false);
			}
			foreach (BattlePlayer player in enemy.livingPlayers)
			{
				player.dynamicUi.OnSymbol(false);
			}
		}

		/// <summary>
		/// Any target kind other than self, ally or enemy lights no symbol.
		/// </summary>
		public void SetTargetOn(BattlePlayer turnPlayer, BattleSkill skill)
		{
			switch (skill.info.target)
			{
				case SkillTarget.self:
					turnPlayer.dynamicUi.OnSymbol(true);
					break;
				case SkillTarget.ally:
					foreach (BattlePlayer player in turnPlayer.team.livingPlayers)
					{
						player.dynamicUi.OnSymbol(true);
					}
					break;
				case SkillTarget.enemy:
					foreach (BattlePlayer player in turnPlayer.team.enemy.livingPlayers)
					{
						player.dynamicUi.OnSymbol(true);
					}
					break;
			}
		}
		#region 스테이트 관련

		//게임종료를 체크
		public virtual BattleState CheckGameEnd()
		{
			if (enemy.isAllDead)
			{
				if (enemy.remainParty)
				{
					return BattleState.WAVE_END;
				}
				else
				{
					info.result = BattleResultType.Win;
					return BattleState.WIN;
				}
			}
			else if (ally.isAllDead)
			{
				// 아레나에서는 컨티뉴가 없다~!
				if(no_continue)
				{
					info.result = BattleResultType.Lose;
					return BattleState.LOSE;
				}
				return BattleState.CONTINUE_WAIT;
			}
			else
			{
				return BattleState.CHECK_ACTION;
			}
		}

		public void SetLose()
		{
			info.result = BattleResultType.Lose;
		}

		public void SetGiveup()
		{
			info.result = BattleResultType.Giveup;
		}

		#endregion

		#region 아이템

		/// <summary>
		/// With no worker for the option number, the method returns before the item is used up. A
		/// single target makes the turn player face it. The pocket item is consumed after every
		/// target has been worked.
		/// </summary>
		public virtual void OnItem(BattlePocketItem pocketItem)
		{
			BattleItem item = pocketItem.item;
			BattleItemWorker worker = BattleItemWorker.GetWorker(item.detail.optionNo);
			if (worker == null)
			{
				return;
			}
			List<BattlePlayer> targets = worker.SelectTargets(this, item);
			if (targets.Count == 1)
			{
				turnPlayer.cachedTransform.LookAt(targets[0].position);
			}

			foreach (var target in targets)
			{
				worker.Work(target, new OptionInfo(item.detail.optionNo, item.detail.optionTurn, item.detail.optionVal));
			}
			pocket.UseItem(pocketItem.no);
		}

		#endregion 아이템

		#region 공격
		/// <summary>
		/// A miss runs the miss and avoid hooks only. A getbuff action heals the target by the
		/// negated damage, while any other action deals damage, with critical effects or a camera
		/// shake. Skill options apply only to a living target, only when info.option is set, and
		/// only for options whose active value is 0. A kill notifies the attacker and each living
		/// member of the target's team.
		/// </summary>
		public virtual void OnAttack(SkillAttackInfo info)
		{
			BattlePlayer player = info.player;
			BattlePlayer target = info.target;
			BattleSkill skill = info.skill;
			if (info.miss)
			{
				player.battleOption.OnMiss();
				target.battleOption.OnAvoid();
				target.DoAvoid();
			}
			else
			{
				if (info.crit > 0)
				{
					player.battleOption.OnCritical();
				}

				if (info.damageAction == SkillDamage.getbuff)
				{
					target.GetHeal(player, -info.damage);
				}
				else
				{
					target.OnDamaged(info.damage, info.damageAction);
					if (info.crit > 0)
					{
						target.dynamicUi.CriticalTextOn(info.crit);
						cameraManager.Critical();
						OnCriticalPanel();
					}
					else
					{
						cameraManager.Shake();
					}
				}
				if (skill.isLastCombo && target.isDead)
				{
					target.state = BattlePlayerState.Death;//끝혈이면 스킬 끊기
				}
				player.battleOption.OnAttack(target, info.damage);
				target.battleOption.OnAttacked(player, info.damage);

				if (!target.isDead && info.option)
				{
					if (skill.opt1.active == 0)
					{
						target.OnOption(skill.opt1);
					}
					if (skill.opt2.active == 0)
					{
						target.OnOption(skill.opt2);
					}
				}

				if (target.isDead)
				{
					player.battleOption.OnKill(target);
					foreach (BattlePlayer bp in target.team.livingPlayers)
					{
						bp.battleOption.OnKill(target);
					}
				}
			}
		}

		/// <summary>
		/// Unlike OnAttack, this runs no attack or attacked hooks.
		/// </summary>
		public virtual void OnHealSkill(SkillAttackInfo info)
		{
			BattlePlayer player = info.player;
			BattlePlayer target = info.target;
			BattleSkill skill = info.skill;
			target.GetHeal(player, -info.damage);
			if (!target.isDead && info.option)
			{
				if (skill.opt1.active == 0)
				{
					target.OnOption(skill.opt1);
				}
				if (skill.opt2.active == 0)
				{
					target.OnOption(skill.opt2);
				}
			}
		}

		/// <summary>
		/// Options here do not check whether the target is dead, unlike the other skill handlers.
		/// </summary>
		public virtual void OnBuffSkill(SkillAttackInfo info)
		{
			BattlePlayer player = info.player;
			BattlePlayer target = info.target;
			BattleSkill skill = info.skill;
			player.battleOption.OnAttack(target, info.damage);
			target.battleOption.OnAttacked(player, info.damage);
			if (info.option)
			{
				if (skill.opt1.active == 0)
				{
					target.OnOption(skill.opt1);
				}
				if (skill.opt2.active == 0)
				{
					target.OnOption(skill.opt2);
				}
			}
		}

		public virtual void OnDebufSkill(SkillAttackInfo info)
		{
			BattlePlayer player = info.player;
			BattlePlayer target = info.target;
			BattleSkill skill = info.skill;
			if (!target.isDead && info.option)
			{
				if (skill.opt1.active == 0)
				{
					target.OnOption(skill.opt1);
				}
				if (skill.opt2.active == 0)
				{
					target.OnOption(skill.opt2);
				}
			}
		}

		#endregion 공격

		# region 옵션

		/// <summary>
		/// Only positive damage applies, and hp is floored at 1, so this path never brings a player
		/// to 0. For example, hp 20 with damage 50 leaves 1.
		/// </summary>
		public virtual void OnDamage(BattlePlayer player, int damage, DamageTextType type)
		{
			if (player == null)
			{
				return;
			}
			if (damage > 0)
			{
				player.hp -= damage;
				if (player.hp <= 0)
				{
					player.hp = 1;
				}
				player.dynamicUi.DeltaHpTextOn(damage, type);
			}
		}

		/// <summary>
		/// Does nothing for a null player, a dead player, or a unit marked no_heal.
		/// </summary>
		public void OnHeal(BattlePlayer player, int heal, bool textOn = true)
		{
			if (player == null)
			{
				return;
			}
			if (player.isDead)
			{
				return;
			}
			if (player.unit.no_heal)
			{
				return;
			}
			player.Heal(heal, textOn);
		}

		/// <summary>
		/// Every non-null rune on each living ally applies both of its options, using the rune's
		/// turn value.
		/// </summary>
		public void OnRune()
		{
			foreach (var p in this.GetMe().team.livingPlayers)
			{
				Character ch = p.unit.character;
				for (int i = 0, cnt = ch.runes.Length; i < cnt; i++)
				{
					RuneItem ri = ch.runes[i];
					if (ri == null)
					{
						continue;
					}
					p.OnOption(new OptionInfo(ri.detail.option1_no, ri.detail.turn, ri.detail.option1_val));
					p.OnOption(new OptionInfo(ri.detail.option2_no, ri.detail.turn, ri.detail.option2_val));
				}
			}
		}

		/// <summary>
		/// Applies group 1 abilities for each of the five jobs.
		/// </summary>
		public void OnAbility()
		{
			OnAbilityOption(1, JobType.defender);
			OnAbilityOption(1, JobType.knight);
			OnAbilityOption(1, JobType.ranger);
			OnAbilityOption(1, JobType.assassin);
			OnAbilityOption(1, JobType.magician);
		}

		/// <summary>
		/// Only living allies whose job matches receive the options, with a turn value of -1.
		/// </summary>
		private void OnAbilityOption(int group, JobType job)
		{
			User user = Reef.user;
			List<Ability> list = user.ability.GetActiveAbilities(group, job);
			foreach (Ability item in list)
			{
				SoulPieceData sp = item.data;
				SoulPieceEnhanceData saep = item.enhanceData;
				foreach (BattlePlayer me in this.GetMe().team.livingPlayers)
				{
					if (me.job == job)
					{
						me.OnOption(sp.option_1, -1, saep.option1_value);
						me.OnOption(sp.option_2, -1, saep.option2_value);
					}
				}
			}
		}

		/// <summary>
		/// 레벨별 몬스터 턴 증가
		/// </summary>

		public virtual void OnMonsterSkillTurn()
		{
			if (area.monsterSkill != 0)
			{
				foreach (BattlePlayer item in monster.players)
				{
					item.OnOption(13001, 0, area.monsterSkill);
				}
			}
			area.monsterSkill++;
		}
		#endregion 옵션

		#region 대사

		/// <summary>
		/// Joins the player's dialog id and the option's dialog id into a string key. A missing
		/// string yields an empty text.
		/// </summary>
		public void OnText(BattlePlayer player, OptionInfo opt)
		{
			string key = string.Format("condition_{0}{1}", player.data.dialog, opt.data.dialog);
			string text = GameString.GetString(key, string.Empty);
			player.OnText(text);
		}

		#endregion 대사

		/// <summary>
		/// Only checks and records the choice: it marks the turn player as using an item and stores
		/// it in turnItem. ApplyTurnItem applies it later. Each failed check ends the call, showing
		/// a toast for an unusable item or when there are no targets.
		/// </summary>
		public void OnUseItem(BattlePocketItem item)
		{
			if (turnPlayer == null)
			{
				return;
			}

			if (item == null) {
				return;
			}
			if (!item.canUse)
			{
				Toast.Show(GameString.GetString("msg_pocket_used"), 3f);
				return;
			}
			BattleItemWorker worker = BattleItemWorker.GetWorker(item.item.detail.optionNo);
			if (worker == null) {
				return;
			}
			List<BattlePlayer> targets = worker.SelectTargets(this, item.item);
			if (targets == null || targets.Count == 0)
			{
				Toast.Show(GameString.GetString("msg_no_target"), 3f);
				return;
			}

			turnPlayer.item = true;
			this.SetTurnItem(item);
		}

		/// <summary>
		/// Preloads illustrations for the ally team only.
		/// </summary>
		public IEnumerator InitSkillEffect()
		{
			yield return skillEffect.CacheIllust(ally);
		}

		public void ShowSkillEffect(BattlePlayer player, BattleSkill skill)
		{
			skillEffect.player = player;
			skillEffect.skill = skill;
			skillEffect.SetActive(true);
		}

		public void HideSkillEffect()
		{
			skillEffect.SetActive(false);
		}

		/// <summary>
		/// Cancel goes to LOSE; the buy and use choices each start a coroutine.
		/// </summary>
		public void SetContinueUI()
		{
			PopupChargeShop pp = PopupChargeShop.Show(ShopType.Retry);
			pp.onCancel = OnCancel;
			pp.onCharge = OnContinueByTitan;
			pp.onUse = OnContinueByItem;
			pp.SetTitle(GameString.GetString("title_continue"));
			pp.SetDesc(GameString.GetString("desc_continue"));
		}

		private void OnCancel()
		{
			state = BattleState.LOSE;
		}

		private void OnContinueByTitan(PopupChargeShop pp, ChargeShopItem goods)
		{
			CoroutineRunner.Start(this, SetBuyChargeItem(pp, goods));
		}

		private void OnContinueByItem(PopupChargeShop pp, ChargeShopItem goods)
		{
			CoroutineRunner.Start(this, SetUsingItem(pp, goods));
		}

		/// <summary>
		/// Null goods go straight to LOSE. The lock is released before any further yield on both
		/// the error and success paths. An error sets LOSE, then runs the session check and shows a
		/// toast; success closes the popup and moves to CONTINUE.
		/// </summary>
		private IEnumerator SetBuyChargeItem(PopupChargeShop pp, ChargeShopItem goods)
		{
			if (goods == null)
			{
				state = BattleState.LOSE;
				yield break;
			}
			yield return NetworkCheck.Check();
			Locker.Lock();
			SetBuyChargeItemRequest req = Reef.SetBuyChargeItem(90002, goods.item_no, 1);
			yield return req;
			if (req.isError)
			{
				state = BattleState.LOSE;
				Locker.Release();
				yield return SessionCheck.Check(req.response.error);
				Toast.Show(req.displayError, 3f);
				yield break;
			}
			Locker.Release();
			pp.OnClose();
			state = BattleState.CONTINUE;
		}

		/// <summary>
		/// Follows the same lock, error and state flow as SetBuyChargeItem, but uses the item
		/// instead of buying it.
		/// </summary>
		private IEnumerator SetUsingItem(PopupChargeShop pp, ChargeShopItem goods)
		{
			if (goods == null)
			{
				state = BattleState.LOSE;
				yield break;
			}
			yield return NetworkCheck.Check();
			Locker.Lock();
			var req = Reef.SetItemUsing(goods.item, false);
			yield return req;
			if (req.isError)
			{
				state = BattleState.LOSE;
				Locker.Release();
				yield return SessionCheck.Check(req.errorCode);
				Toast.Show(req.displayError, 3f);
				yield break;
			}
			Locker.Release();
			pp.OnClose();
			state = BattleState.CONTINUE;
		}

		//##############################################################################################################################
		//#4. 유틸리티
		//##############################################################################################################################
		public virtual int currentTurn
		{
			get { return area.report.usedTurn + info.useTurn; }
		}

		/// <summary>
		/// Gives every living ally one guard use.
		/// </summary>
		public void InitGuard()
		{
			foreach (var player in ally.livingPlayers)
			{
				player.guardCnt = 1;
			}
		}

		/// <summary>
		///  연속으로 플레이하는 아레나 라는 컨텐츠에서는 컨티뉴가 없다~~!!
		/// </summary>
		public bool no_continue
		{
			// Checks all allies, dead ones included; any single flagged unit disables continue.
			// CheckGameEnd uses this to choose LOSE over CONTINUE_WAIT.
			get
			{
				// 아군 중에 컨티뉴 하지마라고 하면~
				foreach (var player in ally.players)
				{
					if (player.unit.no_continue)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
