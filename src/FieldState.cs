/// <summary>
/// FieldManager's states: Wait until the area scene sets Init; the cells are walked from FieldIn
/// (CellEnter, CellInit, Cell, CellOut), a cell's battle runs from BattlePre to BattleOut, and End,
/// Fail or Giveup hand the area back.
/// </summary>
[Version("v4")]
public enum FieldState
{
	Wait,
	Init,
	FieldIn,
	CellEnter,
	CellInit,
	Cell,
	CellOut,
	BattlePre,
	BattleIn,
	Battle,
	BattleOut,
	End,
	Fail,
	Giveup
}
