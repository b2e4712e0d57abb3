/*
 * Loads the battle in a coroutine: teams, enemy, skill effects, main UI and camera type, then it
 * starts the battle music and sets isDone. A boss battle shows a loading ad first. When loading is
 * done, OnCheck branches on the same battle kind, going to BOSSINTRO for a boss and to INTRO
 * otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

[Version("v4")]
public class BattleStateLoading : BattleStateImpl
{
        bool isDone = false;

        public BattleStateLoading(BattleManager battle)
                : base(battle, BattleState.LOADING)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();

                // Cleared on every entry so that a repeat visit waits for its own load.
                isDone = false;
                CoroutineRunner.Start(Init());
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (isDone)
                {
                        if (battle.info.kind == BattleKind.Boss)
                        {
                                state = BattleState.BOSSINTRO;
                        }
                        else
                        {
                                state = BattleState.INTRO;
                        }

                        return true;
                }
                return false;
        }

        IEnumerator Init()
        {
                if (battle.info.kind == BattleKind.Boss)
                {
                        AdManager.ShowOnlyLoading();
                }

                // SetEnemy and InitSkillEffect run only after InitBattleTeam's coroutine
                // completes.
                yield return battle.InitBattleTeam();
                battle.SetEnemy();
                yield return battle.InitSkillEffect();

                battle.mainUI.Init();
                battle.InitCameraType();
                
                SoundControl.PlayBgm(battle.info.sound);

                isDone = true;
        }

}
