/*
 * Waits for the turn player's command. On each update, an auto player lets its AI pick a skill and
 * then a target. An item user is ready at once. A manual player who has chosen a turn skill has
 * the AI pick a target for that skill. A failed pick sets hold. Taps, once the gesture is
 * registered, cast a ray from the main camera to choose a target. OnCheck goes to ACTION when
 * ready or guarding, to ACTION_END when held, and to PAUSE when the battle is paused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DigitalRubyShared;
using UnityEngine;

[Version("v4")]
public class BattleStateCommand : BattleStateImpl
{
        /// <summary>
        /// ready, hold and target keep their values across updates within one visit and are cleared
        /// in OnEnter.
        /// </summary>
        bool ready = false;
        bool hold = false;
        bool target = false;
        BattlePlayer turnPlayer;
        TapGestureRecognizer tap;

        public BattleStateCommand(BattleManager battle)
                :base(battle, BattleState.COMMAND)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                hold = false;
                ready = false;
                target = false;

                turnPlayer = battle.turnPlayer;
        }

        void InitFingers()
        {
                tap = new TapGestureRecognizer();
                tap.Updated += OnTouch;
                FingersScript.Instance.AddGesture(tap);
        }

        /// <summary>
        /// Only the first touch of an ended tap is used, and with no main camera the tap is
        /// ignored.
        /// </summary>
        void OnTouch(GestureRecognizer g, ICollection<GestureTouch> touches)
        {
                if (g.State == GestureRecognizerState.Ended)
                {
                        foreach (var touch in touches)
                        {
                                var mainCam = battle.cameraManager.GetMainCam();
                                if (mainCam == null)
                                {
                                        return;
                                }

                                var ray = mainCam.ScreenPointToRay(new Vector2(touch.X, touch.Y));
                                OnSelectTarget(ray);
                                // ready is read from the battle whether or not the ray hit a
                                // player.
                                ready = battle.IsReadyToAction();
                                break;
                        }
                }
        }

        bool OnSelectTarget(Ray ray)
        {
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                        // The hit object must carry a BattlePlayer component, so a tap on anything
                        // else returns false and leaves the target unchanged.
                        var target = hit.transform.gameObject.GetComponent<BattlePlayer>();
                        if (target == null)
                        {
                                return false;
                        }

                        battle.SetTurnTarget(target);
                        Debug.LogFormat("HP : {0} \nATK : {1}\nDEF : {2}\nRES : {3}\nAGI : {4}\nLCK : {5}\n", target.stat.hpMax, target.stat.atk, target.stat.def, target.stat.eva, target.stat.spd, target.stat.cri);

                        return true;
                }

                return false;
        }

        public override void OnUpdate(float delta)
        {
                base.OnUpdate(delta);

                // Once ready is set, the AI is not asked again, so a choice made on an earlier
                // update stays until the state is left.
                if (ready)
                {
                        return;
                }

                if (turnPlayer.auto)
                {
                        if (turnPlayer.ai.SelectSkill())
                        {
                                target = true;
                        }
                        else
                        {
                                hold = true;
                        }
                }
                else if(turnPlayer.item)
                {
                        ready = true;
                }
                else if(battle.turnSkill != null)
                {
                        target = true;
                        turnPlayer.ai.skill = battle.turnSkill;
                }

                if (target)
                {
                        // An AI that picked an item needs no target and is ready at once.
                        if (turnPlayer.ai.item != null)
                        {
                                ready = true;
                        }
                        else if (turnPlayer.ai.SelectTarget())
                        {
                                battle.SetTurnSkill(turnPlayer.ai.skill);
                                battle.SetTurnTarget(turnPlayer.ai.target);
                                ready = true;
                        }
                        else
                        {
                                hold = true;
                        }
                }
        }

        public override bool OnCheck(ref BattleState state)
        {
                // Guard leads to ACTION even without a command, and ready is checked before hold,
                // so if both are set the state goes to ACTION.
                if (ready || battle.turnPlayer.guard)
                {
                        state = BattleState.ACTION;
                        return true;
                }
                else if (hold)
                {
                        state = BattleState.ACTION_END;
                        return true;
                }
                else if(battle.pause)
                {
                        state = BattleState.PAUSE;
                        return true;
                }

                return false;
        }

        public override void OnExit()
        {
                base.OnExit();
        }

}
