/*
 * Plays the opening for a boss battle and hides the allies first. If the enemy team has a boss,
 * its leader plays BossIntro and the boss's animator is watched. Otherwise every living enemy
 * plays Intro and the camera's intro animator is watched. OnCheck moves to INTRO_END when that
 * animation ends, and INTRO_END later shows the allies again.
 */
using UnityEngine;

[Version("v4")]
public class BattleStateBossIntro : BattleStateImpl
{
        Animator introAnimator;

        public BattleStateBossIntro(BattleManager battle)
        : base(battle, BattleState.BOSSINTRO)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();

                battle.ally.Hide();

                var player = battle.enemy.GetBoss();
                if (player != null)
                {
                        battle.enemy.leader.state = BattlePlayerState.BossIntro;

                        introAnimator = player.animator;
                        battle.cameraManager.SetState(BattleCameraState.BossIntro);
                        ReefScreen.FadeIn();
                }
                else
                {
                        foreach (var p in battle.enemy.livingPlayers)
                        {
                                p.state = BattlePlayerState.Intro;
                        }

                        introAnimator = battle.cameraManager.intro.animator;
                        battle.cameraManager.SetState(BattleCameraState.Intro);
                        ReefScreen.FadeIn();
                }


                // The boss UI stays on until INTRO_END calls BossOff.
                battle.mainUI.BossOn();
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (ReefUtil.IsAnimationEnd(introAnimator))
                {
                        state = BattleState.INTRO_END;
                        return true;
                }

                return false;
        }

}
