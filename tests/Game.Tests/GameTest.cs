using System;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>A run of the real game from the host's boot scene.</summary>
    public abstract class GameTest : EngineTest
    {
        /// <summary>The game's play flags are statics: put them back as the boot leaves them.</summary>
        public override void Dispose()
        {
            BELTELIO.GameManager._CanPlay = false;
            BELTELIO.GameManager._暂停游戏 = true;
            base.Dispose();
        }

        /// <summary>Boots as the host does and runs until the main menu is up.</summary>
        protected void Boot(BootOptions options = null)
        {
            Scenes.Start(options ?? new BootOptions());
            RunUntil(() => UnityEngine.Object.FindObjectOfType<UIManager>()?._当前状态_只读 == Enum_UIState.默认主页 && UnityEngine.Object.FindObjectOfType<UI_MainMenu>() != null, 20);
            Run(1f);
        }

        /// <summary>Boots, lays a floor and puts the player at the origin in play, as a map change does.</summary>
        protected PlayerController PlayerOnFloor()
        {
            Boot();
            var ground = new GameObject("地面") { layer = 11 };
            ground.transform.position = new Vector3(0, -1);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);
            var pc = BELTELIO.GameManager.Instance.F_显示玩家();
            pc.F_SetPos(Vector2.zero);
            pc.F_重置状态();
            pc.F_注册交互事件();
            BELTELIO.GameManager._CanPlay = true;
            BELTELIO.GameManager._暂停游戏 = false;
            return pc;
        }

        protected static void RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += 1f / 60f)
            {
                if (done()) return;
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>Presses any key until the condition holds (dialogues and the victory banner wait for keys).</summary>
        protected static void PressUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds && !done(); t += 0.1f)
            {
                UnityEngine.InputSystem.Keyboard.current.Press(UnityEngine.InputSystem.Key.Enter);
                PlayerLoop.Frame(1f / 60f);
                UnityEngine.InputSystem.Keyboard.current.Release(UnityEngine.InputSystem.Key.Enter);
                Run(0.1f);
            }
            Assert.True(done(), "timed out");
        }

        /// <summary>Holds a key for s seconds, then lets the game run on a moment.</summary>
        protected static void Hold(UnityEngine.InputSystem.Key k, float s)
        {
            UnityEngine.InputSystem.Keyboard.current.Press(k);
            Run(s);
            UnityEngine.InputSystem.Keyboard.current.Release(k);
            Run(0.2f);
        }

        protected static void Click(string name)
        {
            Assert.True(UIPointer.Click(name), UIPointer.Problem);
            Run(0.1f);
        }

        protected static UIManager UI => UIManager.Instance;
        protected static PlayerController P => BELTELIO.GameManager.Instance._PC;
        protected static MapController Map => MapManager.Instance.F_得到当前地图();
    }
}
