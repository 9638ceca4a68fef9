/*
 * Drives the game from the real menu through its maps. It covers the starting position of a new
 * game, a door into the next map, 上香 saving where a later boot continues, and Escape pausing the
 * map and leaving to the menu. Player position and camera are read after each step, and InPlay
 * waits up to 5 for the play state with GameManager._CanPlay true.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map chain through the real menu, map prefabs, player and UI: new game, doors, 上香, pause, continue.</summary>
    public class MapTests : GameTest
    {
        static Vector2 Pos => P.transform.position;

        /// <summary>Clicks through the menu and waits until the map is up and playable.</summary>
        static void Enter(params string[] buttons)
        {
            foreach (var b in buttons) Click(b);
            InPlay();
        }
        static void InPlay() => RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);

        [Fact]
        public void New_game_starts_at_101_a_door_leads_on_and_上香_there_is_where_a_restart_continues()
        {
            Boot();
            Enter("Btn_载入游戏", "Btn_新的轮回");
            Assert.Equal(101, Map._MapID);
            Assert.Equal(new Vector2(-25, -1.5f), Pos);

            // Holding D at x 24 on 101 walks through the door to 102, where the player must arrive
            // near (-25, -1.5) with the camera at x -14.
            P.F_SetPos(new Vector2(24, -1.5f));
            Hold(Key.D, 0.6f);
            InPlay();
            Run(0.1f);
            Assert.Equal(102, Map._MapID);
            Assert.True(Vector2.Distance(new Vector2(-25, -1.5f), Pos) < 1, $"at {Pos}");
            Assert.Equal(-14f, CameraController.Instance._Tsf_CameraPos.position.x, 1);

            // E at x 0 on 102 must start a map change at once. The save then records 102 and the
            // player respawns near x 0 on the ground.
            P.F_SetPos(new Vector2(0, -1.5f));
            Run(0.2f);
            Hold(Key.E, 0.05f);
            Assert.Equal(Enum_UIState.切换地图, UI._当前状态_只读);
            InPlay();
            Assert.Equal(102, MyDataManager.Instance._Data_SL._上香地图ID);
            Assert.True(Pos.y <= -2 && Mathf.Abs(Pos.x) <= 1, $"respawned at {Pos}");

            // Reset followed by Boot is a fresh run on the same save, so 开始游戏 must continue at 102
            // in the same spot.
            PlayerLoop.Reset();
            Boot();
            Enter("Btn_开始游戏");
            Assert.Equal(102, Map._MapID);
            Assert.True(Pos.y <= -2 && Mathf.Abs(Pos.x) <= 1, $"continued at {Pos}");
            NoExceptions();
        }

        [Fact]
        public void Escape_freezes_the_map_until_继续游戏_and_改日再战_puts_it_away_for_the_menu()
        {
            Boot();
            Enter("Btn_载入游戏", "Btn_新的轮回");
            var map = Map;
            // Escape is held across 0.2 before release. While the game is paused, holding D must
            // leave the player at x -25.
            Keyboard.current.Press(Key.Escape);
            Run(0.2f);
            Keyboard.current.Release(Key.Escape);
            Assert.Equal(Enum_UIState.游戏暂停界面, UI._当前状态_只读);
            Hold(Key.D, 0.3f);
            Assert.Equal(-25f, Pos.x);

            Click("Btn_继续游戏");
            InPlay();
            Hold(Key.D, 0.3f);
            Assert.True(Pos.x > -24, $"at {Pos}");

            Hold(Key.Escape, 0.05f);
            Click("Btn_改日再战");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.默认主页, 3);
            Run(0.5f);
            // A destroyed Unity object compares equal to null, so this checks that the map was
            // destroyed on leaving.
            Assert.True(map == null, "map kept");
            Assert.NotNull(UIPointer.Find("Btn_开始游戏"));
            NoExceptions();
        }
    }
}
