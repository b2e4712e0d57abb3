/*
 * Brings in the next enemy wave. The wave counter goes up on entry. A coroutine then clears the
 * turn order, hides the UI and sets speed 1 while the next enemy team is built, spawned and
 * queued. After a one-second wait it restores the UI and the preferred battle speed and sets
 * isDone, and OnCheck then goes to WAVE_START. Init is virtual, so a subclass can replace this
 * sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Version("v4")]
public class BattleStateWaveEnd : BattleStateImpl
{
        protected bool isDone = false;

        public BattleStateWaveEnd(BattleManager battle)
                : base(battle, BattleState.WAVE_END)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                battle.info.wave++;
                
                Galrarel.CoroutineRunner.Start(Init());
        }

        public override bool OnCheck(ref BattleState state)
        {
                if (isDone)
                {
                        state = BattleState.WAVE_START;
                        return true;
                }
                else
                {
                        return false;
                }
        }

        public override void OnExit()
        {
                base.OnExit();
        }

        protected virtual IEnumerator Init()
        {
                isDone = false;

                battle.turnManager.Clear();
                battle.OnUI(false);
                battle.SetBattleSpeed(1.0f);

                battle.GetEnemy().Build();
                yield return battle.enemy.SetTeamPlayer(true);
                battle.mainUI.SetTeamUI(battle.enemy);

                // Each living enemy is shown, set to Idle, added to the turn manager and marked
                // with a wave effect at its position.
                foreach (var p in battle.enemy.livingPlayers)
                {
                        p.SetActive(true);
                        p.state = BattlePlayerState.Idle;
                        battle.turnManager.AddPlayer(p);
                        
                        var obj = GameObject.Instantiate(battle.waveEffectPref);
                        obj.transform.position = p.position;
                }

                battle.mainUI.OnWaveUI();

                yield return new WaitForSeconds(1.0f);

                battle.OnUI(true);
                battle.SetBattleSpeed(ReefPrefs.battleSpeed);
                isDone = true;
        }

}
