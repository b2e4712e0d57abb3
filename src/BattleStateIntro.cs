/*
 * Opening for non-boss battles: sets up the battle camera, turns on the damage camera, fades in,
 * and after 1.0 of stateTime moves to INTRO_END.
 */
using UnityEngine;
using Galrarel;

[Version("v4")]
public class BattleStateIntro : BattleStateImpl
{
        public BattleStateIntro(BattleManager battle)
                : base(battle, BattleState.INTRO)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                battle.InitBattleCamera();
                battle.cameraManager.dmgCam.gameObject.SetActive(true);

                ReefScreen.FadeIn();
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (stateTime > 1.0f)
                {
                        state = BattleState.INTRO_END;
                        return true;
                }

                return false;
        }

}
