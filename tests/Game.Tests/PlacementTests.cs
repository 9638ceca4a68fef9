/*
 * Starts a new game and moves between maps with Go or the 传送区域 call. It checks how each map's
 * objects behave together: which dialogue opens in 203, and that 虎先锋 in 204 reaches the player and
 * its death clears a cellar wall. It also checks that walking into a beaten boss's cloud portal
 * leaves the map.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The parts placed in one map without seeing each other: a map's objects leave its boss and its way on usable.</summary>
    public class PlacementTests : LevelTest
    {
        [Fact]
        public void 蝜蝂_opens_with_its_own_line_not_猪员外s_and_in_204_虎先锋_reaches_the_player_and_its_death_drops_the_cellar_wall()
        {
            NewGame();
            Go(203);
            // Talk's result must be the id of 斯哈里国蝜蝂前置对话.
            Assert.Equal((int)Enum_对话.斯哈里国蝜蝂前置对话, Talk());

            Go(204);
            Talk();
            var 虎 = Object.FindObjectOfType<EnemyAI_虎先锋>();
            // Within 6 s the boss must come within 3 units of the player.
            RunUntil(() => Vector2.Distance(虎.transform.position, Pos) < 3, 6);
            var wall = Map.transform.Find("卧虎寺_血池地窖/台阶空气墙").gameObject;
            Assert.True(wall.activeSelf);
            // 100000 damage, dealt from the player's position, ends the fight.
            虎.BeAttack(new AttackInfo { atk_生命 = 100000, atk_Pos = Pos });
            for (int i = 0; i < 40 && wall.activeSelf; i++) Hold(UnityEngine.InputSystem.Key.Enter, 0.05f);   // the 得胜 banner and the death line
            Assert.False(wall.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void A_beaten_bosss_portal_stands_off_the_walk_in_from_the_doors_and_flies_when_walked_into()
        {
            NewGame(AllBeaten);
            // Each tuple holds the map, the door to enter by, the key to walk with, and the map
            // the portal leads to.
            foreach (var (map, door, key, next) in new[] { (503, 1, Key.A, 504), (103, 0, Key.D, 104) })
            {
                UI.F_通过传送区域切换场景(map, door);
                RunUntil(() => Map?._MapID == map, 5);
                InPlay();
                NoGrunts();
                Hold(key, 2.5f);
                // After walking in for 2.5 s the player is still in the same map.
                Assert.Equal(map, Map._MapID);
                // The player is then placed at the portal's x and y -1.5. Holding S for a second
                // must take it to next.
                At(Map.GetComponentInChildren<C_传送区域_筋斗云_Boss>().transform.position.x, -1.5f);
                Hold(Key.S, 1f);
                InPlay();
                Assert.Equal(next, Map._MapID);
            }
            NoExceptions();
        }
    }
}
