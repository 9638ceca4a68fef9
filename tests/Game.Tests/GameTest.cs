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

        protected static void RunUntil(Func<bool> done, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += 1f / 60f)
            {
                if (done()) return;
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.True(done(), "timed out");
        }

        protected static void Click(string name)
        {
            Assert.True(UIPointer.Click(name), UIPointer.Problem);
            Run(0.1f);
        }

        protected static UIManager UI => UIManager.Instance;
    }
}
