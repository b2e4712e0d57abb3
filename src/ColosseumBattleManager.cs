using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Battle manager of a colosseum match, which ColosseumLobby starts through Init once the match's
/// start is reported. Like the special dungeon's: it fights the rival's party, reports the end
/// with the items the pocket used, shows the result and goes back to the colosseum lobby.
/// </summary>
[Version("v4")]
public class ColosseumBattleManager : ModeBattleManager
{
    protected override string lobby
    {
        get { return ReefScene.COLOSSEUM_LOBBY; }
    }

    /// <summary>
    /// The arena has no continue (see BattleManager.no_continue): a wiped party loses.
    /// </summary>
    public override BattleState CheckGameEnd()
    {
        if (!enemy.isAllDead && ally.isAllDead)
        {
            info.result = BattleResultType.Lose;
            return BattleState.LOSE;
        }
        return base.CheckGameEnd();
    }

    /// <summary>
    /// The reply's colosseum info is kept as the match's result info. On an error the alarm's
    /// close leaves for the lobby.
    /// </summary>
    public override IEnumerator SetBattleEnd()
    {
        yield return NetworkCheck.Check();
        SetColosseumBattleEndRequest req = Reef.SetColosseumBattleEnd(info);
        yield return req;
        if (req.isError)
        {
            yield return SessionCheck.Check(req.errorCode);
            SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, () =>
            {
                state = BattleState.EXIT;
            });
            yield break;
        }
        ((ColosseumBattleInfo)info).resultInfo = req.response.info;
    }
}
