/*
 * Unlocks and selects companion 3002, then enters map 101. The test checks that 四姐 spawns, stays
 * within 5 of the player after the player moves to x -20, and heals the player when health drops
 * to 20%.
 */
using BELTELIO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The companion of the loadout comes with each map, follows the player and does its part.</summary>
    public class CompanionTests : LevelTest
    {
        [Fact]
        public void 四姐_comes_with_the_map_follows_the_player_and_heals_it_with_an_orb_when_low()
        {
            NewGame();
            Save._List_已解锁_同伴.Add(3002);
            Save._当前使用同伴 = 3002;
            Go(101);
            NoGrunts();
            Run(0.5f);
            var 四姐 = Object.FindObjectOfType<NPCAI_四姐>();
            Assert.NotNull(四姐);
            At(-20);
            Run(4);
            Assert.True(Vector2.Distance(四姐.transform.position, Pos) < 5, $"{四姐.transform.position} {Pos}");

            float low = P._Data._CurrMax生命 * 0.2f;
            P._Data._Curr生命 = low;
            bool orb = false;
            // orb is OR-ed in, so a C_Test_血包 seen once still counts after it is gone. The wait
            // ends only when an orb has been seen and health is above low.
            RunUntil(() => (orb |= Object.FindObjectOfType<C_Test_血包>() != null) && P._Data._Curr生命 > low, 8);
            NoExceptions();
        }
    }
}
