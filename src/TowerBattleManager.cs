using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Battle manager of a tower floor, which TowerLobby starts through Init once the floor's start
/// is reported. Like the special dungeon's: it fights the floor's waves, reports the end (the
/// result and the floor) with the items the pocket used, shows the result and goes back to the
/// tower lobby.
/// </summary>
[Version("v4")]
public class TowerBattleManager : ModeBattleManager
{
    protected override string lobby
    {
        get { return ReefScene.TOWER_LOBBY; }
    }

    /// <summary>
    /// On an error the alarm's close leaves for the lobby without a reward.
    /// </summary>
    public override IEnumerator SetBattleEnd()
    {
        yield return NetworkCheck.Check();
        TowerBattleInfo tower = (TowerBattleInfo)info;
        SetTowerBattleEndRequest req = Reef.SetTowerBattleEnd(tower.floor, info.b_num, info.result, Reef.user.towerParty.idx);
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
        info.reward = new BattleReward();
        info.reward.gold = req.response.gold;
        info.reward.exp = req.response.exp;
        info.reward.item = req.response.listItem;
        if (info.result == BattleResultType.Win)
        {
            Reef.user.gameReporter.SetGameReport(GameReportType.TowerClearFloor, 1);
        }
    }
}
