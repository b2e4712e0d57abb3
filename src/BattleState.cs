/// <summary>
/// The battle machine's states (BattleManager and its subclasses register the ones they run).
/// NONE is the idle state before Init.
/// </summary>
public enum BattleState
{
    NONE = 0,
    SELECTMEMBER,
    PREPARE,
    LOADING,
    INTRO,
    BOSSINTRO,
    INTRO_END,
    INIT,
    WAVE_START,
    TURN_INIT,
    CHECK_ACTION,
    ACTION_START,
    COMMAND,
    ACTION,
    ACTION_END,
    CHECK_BATTLE,
    TURN_END,
    WAVE_END,
    CONTINUE_WAIT,
    CONTINUE,
    PAUSE,
    WIN,
    LOSE,
    GIVEUP,
    RESULT,
    EXIT,
}
