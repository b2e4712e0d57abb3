/*
 * Holds the data a battle is set up from and writes its result into, and the five-slot parties
 * that make up each side. BattleInfo carries the outcome, the reward, wave and turn counters, and
 * the ally and enemy sides as lists of BattleParty; each subclass sets kind in its constructor and
 * adds fields for its own mode. BattleParty can be built from a Party, from lists of field
 * characters or field enemies, or from a BattleUnit. Its aggregate methods skip empty slots and
 * members whose character is null.
 */
using System.Collections.Generic;
using Galrarel;

	[Version("v4")]
	public class BattleInfo
	{
		public BattleResultType result;
		public BattleReward reward;
		public int wave;
		public int waveCnt;
		public SecInt no = 0;
		public SecInt b_num = 0;
		public BattleKind kind = BattleKind.Normal;
		public SecInt useTurn = 0;			//현재 턴수
		public SecInt limitTurn = 99;		//턴수제한
		/// <summary>
		/// Ally parties in order. BattleManager.SetMe queues them onto the player's BattleUser, and
		/// SetMonster does the same with enemy.
		/// </summary>
		public List<BattleParty> team = new List<BattleParty>();
		public List<BattleParty> enemy = new List<BattleParty>();
		public string pno = string.Empty;
		public string sound = string.Empty;
	}

	[Version("v4")]
	public class TowerBattleInfo : BattleInfo
	{
		public int floor;

		/// <summary>
		/// The base field initializer first sets kind to Normal, and this constructor then replaces
		/// it, so a new instance always reads Tower.
		/// </summary>
		public TowerBattleInfo()
		{
			this.kind = BattleKind.Tower;
		}
	}

	[Version("v4")]
	public class WeekBattleInfo : BattleInfo
	{
		public string dungeon;
		public int day;
		public int difficulty;//요일별 난이도

		public WeekBattleInfo()
		{
			this.kind = BattleKind.Week;
		}
	}

	[Version("v4")]
	public class ColosseumBattleInfo : BattleInfo
	{
		/// <summary>
		/// Declared with new, this field hides BattleInfo.kind; the constructor also sets the base
		/// value, so code holding a BattleInfo reference reads Colosseum.
		/// </summary>
		public new BattleKind kind = BattleKind.Colosseum;		// 글로벌 정책에 따른 배틀 종류

		/// <summary>
		/// Assigns the inherited field explicitly, because the field initializer above only sets
		/// the hiding field in this class.
		/// </summary>
		public ColosseumBattleInfo()
		{
			base.kind = BattleKind.Colosseum;
		}
		public PvpUserData ally;		// 아군 유저정보
		public PvpUserData enemy;		// 적군 유저정보
		public ColosseumInfo initInfo;		// 시작시 서버 투기장 정보
		public ColosseumInfo resultInfo;	// 결과보고 후 서버 투기장 정보
	}

	[Version("v4")]
	public class SpecialBattleInfo : BattleInfo
	{
		public string dno;
		public string ano;

		public SpecialBattleInfo()
		{
			this.kind = BattleKind.Special;
		}
	}

	[Version("v4")]
	public class BattleParty : IParty<FieldCharacter>
	{
		public const int MAX_MEMBER = 5;

		/// <summary>
		/// Backing store for idx; only the constructors change it, through the private setter.
		/// </summary>
		private int m_pnum;
		public FieldCharacter[] slots;
		public int count;

		/// <summary>
		/// Every slot starts empty and count starts at 0. The other constructors chain here first
		/// and then fill slots.
		/// </summary>
		public BattleParty(int pnum)
		{
			this.idx = pnum;
			this.slots = new FieldCharacter[MAX_MEMBER];
			for (int i = 0; i < MAX_MEMBER; i++)
			{
				slots[i] = null;
			}
		}

		/// <summary>
		/// Members keep their slot positions, so gaps stay. For example, with members only at 0 and
		/// 2, count becomes 2 and slots[1] stays null. Each new FieldCharacter is given pno.
		/// </summary>
		public BattleParty(Party p, string pno)
			: this(0)
		{
			this.idx = p.idx;
			for (int i = 0; i < MAX_MEMBER; i++)
			{
				if (p[i] != null) {
					slots[i] = new FieldCharacter(p[i], pno);
					count++;
				}
			}
		}

		/// <summary>
		/// Members are packed from slot 0 and count equals the list size. The list must hold at
		/// most MAX_MEMBER entries, because slots has only five places.
		/// </summary>
		public BattleParty(List<FieldCharacter> members)
			: this(0)
		{
			count = members.Count;
			for (int i = 0; i < count; i++)
			{
				slots[i] = members[i];
			}
		}

		/// <summary>
		/// Each FieldEnemy is stored in a FieldCharacter slot, so enemy parties share all the party
		/// logic below.
		/// </summary>
		public BattleParty(List<FieldEnemy> members)
			: this(0)
		{
			count = members.Count;
			for (int i = 0; i < count; i++)
			{
				slots[i] = members[i];
			}
		}

		/// <summary>
		/// One FieldEnemy is built per entry from its monster and level, keeping that entry's
		/// position. monCount must not exceed MAX_MEMBER.
		/// </summary>
		public BattleParty(BattleUnit mon)
			: this(0)
		{
			count = mon.monCount;
			for (int i = 0; i < count; i++)
			{
				FieldEnemy fe = new FieldEnemy(new Enemy(mon.mons[i].mon, mon.mons[i].lv));
				fe.position = mon.mons[i].position;
				slots[i] = fe;
			}
		}

		public int idx
		{
			get { return m_pnum; }
			private set { m_pnum = value; }
		}

		/// <summary>
		/// Slot 0 regardless of count, so this is null when the first slot is empty.
		/// </summary>
		public FieldCharacter leader
		{
			get { return this.slots[0]; }
		}

		/// <summary>
		/// Returns null both for an empty slot and for an index outside 0..4, so callers never get
		/// an exception from a bad index.
		/// </summary>
		public FieldCharacter this[int i]
		{
			get
			{
				if (this.slots == null)
				{
					return null;
				}
				if (i < 0 || i >= this.slots.Length)
				{
					return null;
				}
				return this.slots[i];
			}
		}

		/// <summary>
		/// Fixed at -1 for every party; the same holds for atk below.
		/// </summary>
		public int hpMax
		{
			get { return -1; }
		}

		public int atk
		{
			get { return -1; }
		}

		/// <summary>
		/// Every occupied slot receives the full amount; it is not split among members.
		/// </summary>
		public void AddExp(int exp)
		{
			for (int i = 0; i < BattleParty.MAX_MEMBER; i++)
			{
				if (this.slots[i] != null)
				{
					this.slots[i].AddExp(exp);
				}
			}
		}

		/// <summary>
		/// Sums Character.GetPower over occupied slots. An empty party gives 0.
		/// </summary>
		public int GetPower()
		{
			int size = BattleParty.MAX_MEMBER;
			int power = 0;
			for (int i = 0; i < size; i++)
			{
				if (this[i] == null)
				{
					continue;
				}
				Character ch = this[i].character;
				if (ch == null)
				{
					continue;
				}
				power += ch.GetPower();
			}
			return power;
		}

		/// <summary>
		/// Averages the levels of open skills across all members, leaving out the none and
		/// bossskill action types. For example, open skills at levels 3 and 5 on one member and 4
		/// on another give 12 / 3 = 4.0. If no skills qualify, the result is 0.
		/// </summary>
		public float GetAvgSkillLv()
		{
			int size = BattleParty.MAX_MEMBER;

			int total = 0;
			int cnt = 0;

			for (int i = 0; i < size; i++)
			{
				if (this[i] == null)
				{
					continue;
				}
				Character p = this[i].character;
				if (p == null)
				{
					continue;
				}

				foreach (CharacterSkill item in p.skills)
				{
					if (item == null || item.data == null || !item.isOpen)
					{
						continue;
					}
					if (item.data.actionType == SkillAction.none || item.data.actionType == SkillAction.bossskill)
					{
						continue;
					}

					cnt++;
					total += item.level;
				}
			}

			if (cnt == 0)
			{
				return 0f;
			}

			return (float)total / (float)cnt;
		}

		/// <summary>
		/// Averages character levels over members that have a character. For example, levels 10 and
		/// 20 give 15.0; a party with none gives 0.
		/// </summary>
		public float GetAvgLv()
		{
			int size = BattleParty.MAX_MEMBER;

			int total = 0;
			int cnt = 0;

			for (int i = 0; i < size; i++)
			{
				if (this[i] == null)
				{
					continue;
				}
				Character p = this[i].character;
				if (p == null)
				{
					continue;
				}

				cnt++;
				total += p.level;
			}

			if (cnt == 0)
			{
				return 0f;
			}

			return (float)total / (float)cnt;
		}

		/// <summary>
		/// Averages the numeric ranks, takes log2 of the average plus one, truncates that to an int
		/// and squares it. For example, an average of 4 gives log2 4 + 1 = 3 and a result of 9. An
		/// average of 3 gives 2.58, which truncates to 2, for a result of 4. Any result of 1 or
		/// less maps to RankType.C.
		/// </summary>
		public RankType GetAvgRank()
		{
			int size = BattleParty.MAX_MEMBER;

			int total = 0;
			float sum = 0f;

			for (int i = 0; i < size; i++)
			{
				if (this[i] == null)
				{
					continue;
				}
				Character p = this[i].character;
				if (p == null)
				{
					continue;
				}

				total++;
				sum += (float)p.rank;
			}
			int rank = (int)UnityEngine.Mathf.Pow((int)(UnityEngine.Mathf.Log(sum / total, 2) + 1), 2);
			if (rank <= 1)
			{
				return RankType.C;
			}
			return (RankType)rank;
		}
	}
