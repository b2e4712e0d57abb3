/*
 * Pauses the battle behind the option popup. While the popup is open, the main UI is hidden, the
 * view is greyed and blurred, the music is paused, and time runs at scale 1. Giving up moves to
 * GIVEUP. Closing the popup restores the view, clears battle.pause and sends the battle back to
 * COMMAND.
 */
using System;
using Galrarel;
using UnityEngine;

[Version("v4")]
public class BattleStatePause : BattleStateImpl
{
        bool giveup = false;
        bool cancel = false;
        float timeScale = 1.0f;

        public BattleStatePause(BattleManager battle)
                : base(battle, BattleState.PAUSE)
        {

        }

        public override void OnEnter()
        {
                base.OnEnter();
                giveup = false;
                cancel = false;
                
                battle.mainUI.SetActive(false);
                battle.cameraManager.SetGray(true);
                battle.cameraManager.SetBlur(true);

                var popup = PopupBattleOption.ShowPopup();
                popup.onGiveup = OnGiveup;
                popup.onClose = OnClose;

                // The saved scale comes back in OnExit; for example, a battle running at time
                // scale 2 shows the popup at 1 and returns to 2 afterwards.
                timeScale = Time.timeScale;
                Time.timeScale = 1.0f;

                SoundControl.PauseBgm(true);
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (giveup)
                {
                        state = BattleState.GIVEUP;
                        return true;
                }

                if (cancel)
                {
                        // Cancel sets battle.state directly and returns false, so OnCheck names no
                        // next state here.
                        battle.state = BattleState.COMMAND;
                }

                return false;
        }

        public override void OnExit()
        {
                base.OnExit();
                Time.timeScale = timeScale;
                SoundControl.ResumeBgm(true);
        }

        void OnGiveup()
        {
                giveup = true;
        }

        void OnClose()
        {
                cancel = true;
                battle.mainUI.SetActive(true);
                battle.cameraManager.SetGray(false);
                battle.cameraManager.SetBlur(false);
                // Clearing pause stops COMMAND's OnCheck from sending the battle straight back to
                // PAUSE.
                battle.pause = false;
        }


}
