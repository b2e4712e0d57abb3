using System;
using UnityEngine;

[Version("v4")]
public class BattleStateResult : BattleStateImpl
{
        public BattleStateResult(BattleManager battle)
                : base(battle, BattleState.RESULT)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();
                // A won battle of the story area counts toward the relay quests, with the area as its target.
                if (battle.info.result == BattleResultType.Win && AreaScene.area != null)
                        Reef.user.gameReporter.SetGameReport(GameReportType.BattleClear, 1, AreaScene.area.no);
        }

        public override bool OnCheck(ref BattleState state)
        {
                // Always passes straight to EXIT.
                state = BattleState.EXIT;
                return true;
        }
}
