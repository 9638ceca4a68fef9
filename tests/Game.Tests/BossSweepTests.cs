using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The chapter 2–4 boss maps after the merge: an area-triggered boss's chest waits for its death.</summary>
    public class BossSweepTests : GameTest
    {

        [Fact]
        public void In_403_the_boss_chest_is_not_there_before_the_walk_in_spawn_and_drops_where_二姐_dies()
        {
            Boot();
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);
            GameManager.Instance.F_上香(403, false);
            RunUntil(() => Map?._MapID == 403 && UI._当前状态_只读 != Enum_UIState.切换地图, 8);
            var 宝箱 = Map.GetComponentsInChildren<C_宝箱>(true).Single(c => c._BossName == Enum_Enemy.二姐);
            P.F_SetPos(宝箱.transform.position);    // past the spawn trigger, as from the door to 404
            Run(0.5f);
            Assert.False(宝箱.gameObject.activeInHierarchy);

            P.F_SetPos(new Vector2(10, -2.5f));
            Run(0.5f);
            Dismiss();
            EnemyAI_Boss 二姐 = null;
            RunUntil(() => (二姐 = Object.FindObjectOfType<EnemyAI_蜘蛛二姐>()) != null, 6);
            Run(1);
            Dismiss();
            二姐.BeAttack(new AttackInfo(1e6f) { atk_Pos = P.transform.position });
            Vector2 at = 二姐.transform.position;
            Dismiss();
            RunUntil(() => 宝箱.gameObject.activeInHierarchy, 6);
            Assert.True(Vector2.Distance(宝箱.transform.position, at) < 1.5f, "chest");
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));
            NoExceptions();
        }

        /// <summary>Presses keys until the dialogue or banner is gone and the game is playable again.</summary>
        static void Dismiss()
        {
            for (float t = 0; t < 20 && !(UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay); t += 0.1f)
            {
                Keyboard.current.Press(Key.P);
                Run(0.05f);
                Keyboard.current.Release(Key.P);
                Run(0.05f);
            }
        }
    }
}
