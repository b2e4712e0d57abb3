/*
 * Carries out the turn player's chosen action. On entry the player either starts guarding, uses
 * the queued item, or applies the turn skill and starts the attack intro. The state then waits
 * until the player is guarding or its state has returned to Idle, and moves to ACTION_END.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattleStateAction : BattleStateImpl
{
        BattlePlayer player;
        public BattleStateAction(BattleManager battle)
                :base(battle, BattleState.ACTION)
        {
                
        }

        public override void OnEnter()
        {
                base.OnEnter();
                player = battle.turnPlayer;

                if (player.guard)
                {
                        player.state = BattlePlayerState.Guard;
                }
                else if (player.item)
                {
                        battle.ApplyTurnItem();
                        // Clearing the flag here keeps the player's next action from taking the
                        // item branch again.
                        player.item = false;

                        player.state = BattlePlayerState.Item;
                }
                else
                {
                        battle.ApplyTurnSkill();
                        player.OnActiveOption(battle.turnSkill);
                        player.currentSkill.SetSkillAttackInfo();
                        player.state = BattlePlayerState.AttackIntro;
                }
        }

        public override bool OnCheck(ref BattleState state)
        {
                // A guarding player leaves at once; otherwise the state waits for the action
                // animation to return the player to Idle.
                if (player.guard || player.state == BattlePlayerState.Idle)
                {
                        state = BattleState.ACTION_END;
                        return true;
                }

                return false;
        }

        public override void OnExit()
        {
                base.OnExit();
        }
}
