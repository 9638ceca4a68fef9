/*
 * Checks two wolf minions end to end in a booted game. Each test places one prefab six units right
 * of the player, steps frames of 1/60 s, and asserts on the enemy's state machine, the player's
 * health and the saved experience. Place also stores the player controller in _pc, so a test must
 * call it before reading _pc.
 */
using System.Collections.Generic;
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The minion prefabs in a booted game, shown as a map's EnemyList shows them, beside the placed player.</summary>
    public class EnemyTests : GameTest
    {
        PlayerController _pc;

        /// <summary>Boots, places the player at the origin as PlayerTests does, and shows the enemy at (x, 0) as MapController does.</summary>
        T Place<T>(string enemy, float x) where T : EnemyAI_Base
        {
            // _pc is assigned only here and stays null until Place has run.
            _pc = PlayerOnFloor();
            var prefab = (GameObject)AssetLoader.Load($"Assets/_03_Prefabs/Enemy/{enemy}.prefab", typeof(GameObject));
            var ai = Object.Instantiate(prefab, new Vector3(x, 0), Quaternion.identity, new GameObject("EnemyList").transform).GetComponent<T>();
            ((IEnemy)ai).F_显示();
            return ai;
        }

        [Fact]
        public void An_archer_attacks_for_its_clip_length_and_each_arrow_flies_to_the_player_and_hits_once()
        {
            var 弓手 = Place<EnemyAI_狼弓手>("狼弓手", 6);
            var clips = ((RuntimeAnimatorController)AssetLoader.Load("Assets/_02_Animations/Enemy/狼弓手.controller", typeof(RuntimeAnimatorController))).animationClips;
            // The enemy's table of clip lengths must match the controller's clips, keyed by name.
            // The timing check below reads its 攻击 entry.
            Assert.Equal(clips.ToDictionary(c => c.name, c => c.length), 弓手._Data._Dict_Anis_name_time);

            // Waits up to 6 s for the attack to start. Arrows are counted only from this point on.
            RunUntil(() => 弓手._FSM.currStateName == EnemyStateName_Type.攻击, 6);
            float hp = _pc._Data._Curr生命, t = 0;
            var arrows = new HashSet<C_弹道_弓箭>();
            // Counts frames while the archer stays in 攻击, capped at 3 s. t therefore ends at the
            // attack's actual length, in steps of 1/60 s.
            for (; 弓手._FSM.currStateName == EnemyStateName_Type.攻击 && t < 3; t += 1f / 60f)
            {
                // Arrows are gathered every frame into a set because they disappear later. The set
                // keeps one entry per arrow across frames.
                arrows.UnionWith(Object.FindObjectsOfType<C_弹道_弓箭>());
                PlayerLoop.Frame(1f / 60f);
            }
            // Stepping at 1/60 s can overshoot the clip by up to one frame, about 0.017 s, so
            // ±0.03 s covers it. For example, a 1.0 s clip ends the loop between t 1.0 and 1.017.
            Assert.InRange(t, 弓手._Data._Dict_Anis_name_time["攻击"] - 0.03f, 弓手._Data._Dict_Anis_name_time["攻击"] + 0.03f);
            // Either a single shot or a three-arrow volley is accepted.
            Assert.Contains(arrows.Count, new[] { 1, 3 });
            RunUntil(() => arrows.All(a => a == null), 1);
            // Every arrow must land exactly once. For example, hp 100, 3 arrows and _Atk 5 must
            // leave 85, compared to 3 decimals.
            Assert.Equal(hp - arrows.Count * 弓手._Data._Atk, _pc._Data._Curr生命, 3);
            NoExceptions();
        }

        [Fact]
        public void A_swordsman_sees_chases_and_strikes_the_player_then_dies_to_light_swings_and_gives_experience()
        {
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 6);
            var states = new HashSet<EnemyStateName_Type>();
            // Records every state entered, so the chase and the attack can be checked afterwards.
            狼._FSM.OnStateChange += (a, b) => states.Add(b);
            float hp = _pc._Data._Curr生命;
            // Stops on the first frame the player loses health, so exactly one strike has landed
            // when the next assertion runs.
            RunUntil(() => _pc._Data._Curr生命 < hp, 15);
            Assert.Subset(states, new HashSet<EnemyStateName_Type> { EnemyStateName_Type.追击, EnemyStateName_Type.攻击 });
            Assert.Equal(hp - 狼._Data._Atk, _pc._Data._Curr生命, 3);

            // Read before the fight so the kill reward can be checked as a difference.
            float exp = MyDataManager.Instance._Data_SL._Player经验;
            bool 血条 = false;
            for (float t = 0; t < 20 && !狼._Data._Is死亡; t += 1f / 60f)
            {
                // The health bar only needs to be visible on some frame, hence the |=.
                血条 |= 狼._Data._UI_HP._可见性;
                // J is tapped only while the player is in 正常移动, so no press is sent during a
                // swing.
                if (_pc._FSM.currStateName == Player_StateName_Type.正常移动) { Keyboard.current.Press(Key.J); Keyboard.current.Release(Key.J); }
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.Equal(EnemyStateName_Type.死亡, 狼.当前状态_仅显示);
            // The bar must have shown during the fight and be hidden once the enemy is dead.
            Assert.True(血条 && !狼._Data._UI_HP._可见性);
            Assert.Equal(exp + 狼._Data._击杀经验值, MyDataManager.Instance._Data_SL._Player经验);
            RunUntil(() => !狼.gameObject.activeSelf, 4);
            NoExceptions();
        }
    }
}
