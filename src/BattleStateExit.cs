/*
 * Leaves the battle through a coroutine: it ends the battle, stops the music, resets the time
 * scale to 1, fades the screen out, unloads the battle and finally returns the area to the Field
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using Stores;
using UnityEngine;

[Version("v4")]
public class BattleStateExit : BattleStateImpl
{
        public BattleStateExit(BattleManager battle)
                : base(battle, BattleState.EXIT)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();
                CoroutineRunner.Start(__Init());
        }

        IEnumerator __Init()
        {
                battle.EndBattle();

                SoundControl.StopBgm(true);

                Time.timeScale = 1.0f;

                // The unload waits for the fade-out to finish, so it happens while the screen is
                // faded.
                yield return ReefScreen.FadeOut(0.5f);

                yield return battle.area.UnloadBattle();
                battle.area.state = AreaState.Field;
        }

}
