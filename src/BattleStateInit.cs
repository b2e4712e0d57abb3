/*
 * Starts combat once loading and the intro are done. It applies runes and abilities, starts the
 * battle, sets up the monster skill turns, shows the main UI, and fades in if the screen is still
 * faded out. It moves to WAVE_START at the first check and switches to the battle camera on exit.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateInit : BattleStateImpl
{
        public BattleStateInit(BattleManager battle)
                :base(battle, BattleState.INIT)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                battle.OnRune();
                battle.OnAbility();

                battle.StartBattle();
                battle.OnMonsterSkillTurn();

                battle.mainUI.Show(true);
                battle.mainUI.OnStartUI();

                if(ReefScreen.IsFadeOut())
                {
                        ReefScreen.FadeIn();
                }
        }

        public override bool OnCheck(ref BattleState state)
        {
                state = BattleState.WAVE_START;
                return true;
        }

        public override void OnExit()
        {
                battle.SetBattleCamera();
                base.OnExit();
        }
}
