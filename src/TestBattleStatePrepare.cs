/*
 * Fills the battle with one ally party and one enemy party built from TestBattleManager's
 * character number lists, each character made with RankType.SS and 50, then calls SetMe and
 * SetMonster. The cast means it works only with a TestBattleManager, and battle.info must already
 * exist.
 */
using System.Collections.Generic;
using Version = Galrarel.Version;

public class TestBattleStatePrepare : BattleStatePrepare {
	public TestBattleStatePrepare(BattleManager battle) : base(battle) {
	}
	
	public override void OnEnter() {
		List<FieldCharacter> tList = new List<FieldCharacter>();
		foreach(string no in ((TestBattleManager)battle).allyCharacters) {
			CharacterData cData = CharacterSheet.sheet.GetItem(no);
			Character ch = new Character(cData, RankType.SS, 50);
			FieldCharacter fCharacter = new FieldCharacter(ch, null);
			tList.Add(fCharacter);
		}
		
		List<FieldCharacter> eList = new List<FieldCharacter>();
		foreach(string no in ((TestBattleManager)battle).enemyCharacters) {
			CharacterData cData = CharacterSheet.sheet.GetItem(no);
			Character ch = new Character(cData, RankType.SS, 50);
			FieldCharacter fCharacter = new FieldCharacter(ch, null);
			eList.Add(fCharacter);
		}
		
		battle.info.team.Add(new BattleParty(tList));
		battle.info.enemy.Add(new BattleParty(eList));
		
		battle.SetMe();
		battle.SetMonster();
	}
}
