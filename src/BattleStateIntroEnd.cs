/*
 * Ends either intro before INIT. A coroutine owned by the battle sets ended, and OnCheck waits for
 * it. If the previous state was BOSSINTRO, the coroutine first fades out, removes the boss UI and
 * shows the allies that BOSSINTRO hid.
 */
using System.Collections;
using UnityEngine;

[Version("v4")]
public class BattleStateIntroEnd : BattleStateImpl
{
        bool ended = false;

        public BattleStateIntroEnd(BattleManager battle)
        : base(battle, BattleState.INTRO_END)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();
                ended = false;

                Galrarel.CoroutineRunner.Start(battle, Init());
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (ended)
                {
                        state = BattleState.INIT;
                        return true;
                }

                return false;
        }

        IEnumerator Init()
        {
                // After a plain INTRO nothing needs undoing, so ended is set right away.
                if (battle.oldState == BattleState.BOSSINTRO)
                {
                        yield return ReefScreen.FadeOut();
                        battle.mainUI.BossOff();
                        battle.ally.Show();
                }

                ended = true;
        }

}
