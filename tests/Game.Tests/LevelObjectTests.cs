using System;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>A new game, then maps reached through the game's own 上香 travel, and the player set beside an object.</summary>
    public abstract class LevelTest : GameTest
    {
        protected static PlayerController P => GameManager.Instance._PC;
        protected static MapController Map => MapManager.Instance.F_得到当前地图();
        protected static PlayerItemDataInfo Save => MyDataManager.Instance._Data_SL;
        protected static Vector2 Pos => P.transform.position;

        protected static void Hold(Key k, float s)
        {
            Keyboard.current.Press(k);
            Run(s);
            Keyboard.current.Release(k);
            Run(0.2f);
        }
        protected static void InPlay() => RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 6);

        protected void NewGame(Action edit = null)
        {
            Boot();
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            InPlay();
            edit?.Invoke();
        }
        /// <summary>Travels as the cloud does (上香 at that map) and waits until it is playable.</summary>
        protected static void Go(int map)
        {
            GameManager.Instance.F_上香(map, false);
            Run(0.1f);
            InPlay();
            Assert.Equal(map, Map._MapID);
        }
        protected static T Obj<T>(string path) where T : Component => Map.transform.Find(path).GetComponent<T>();
        protected static void At(float x, float y = -2.5f)
        {
            P.F_SetPos(new Vector2(x, y));
            Run(0.2f);
        }
        /// <summary>Presses a key until the dialogue panel has closed; returns the dialogue ID that was shown.</summary>
        protected static int Talk()
        {
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面, 3);
            int id = UI._Data._下一个对话ID;
            for (int i = 0; i < 20 && UI._当前状态_只读 == Enum_UIState.对话界面; i++) Hold(Key.Enter, 0.05f);
            InPlay();
            return id;
        }
    }

    public class LevelObjectTests : LevelTest
    {
        [Fact]
        public void A_chest_gives_its_item_once_and_stays_open_on_the_next_visit_a_meditation_point_pays_once()
        {
            NewGame();
            Go(103);
            var chest = Obj<C_宝箱>("EnemyList/宝箱_1");
            At(8, -4);
            Hold(Key.E, 0.05f);
            Assert.Equal(1, Save._道具_102);
            Assert.True(Save._Player_BuffInfo_永久._攻击力 > 0);
            Hold(Key.E, 0.05f);
            Assert.Equal(1, Save._道具_102);
            Go(103);
            Assert.True(MyDataManager.Instance.F_判断宝箱已开启_新(10301));
            Assert.Equal(chest._宝箱开.name, chest._SR.sprite.name);

            Go(102);
            At(-12, -3);
            int level = P._Data._Curr等级;
            Hold(Key.E, 0.05f);
            Run(3);
            Assert.Equal(level + 1, P._Data._Curr等级);
            At(-12, -3);
            Hold(Key.E, 0.05f);
            Run(3);
            Assert.Equal(level + 1, P._Data._Curr等级);
            NoExceptions();
        }
        [Fact]
        public void Swings_ring_the_three_bells_which_open_the_禅院_door_and_break_a_jar()
        {
            NewGame();
            Go(106);
            Assert.True(Map.transform.Find("旧观音禅院_门/门碰撞").gameObject.activeSelf);
            foreach (float x in new[] { -10f, 0f, 10f })
            {
                At(x - 1.5f, -3);
                Hold(Key.J, 0.05f);
                Run(0.5f);
            }
            Assert.Equal(new[] { true, true, true }, Save._钟1);
            Go(106);
            Assert.False(Map.transform.Find("旧观音禅院_门/门碰撞").gameObject.activeSelf);
            At(20, -2.5f);
            Hold(Key.D, 1.5f);
            InPlay();
            Assert.Equal(107, Map._MapID);

            Go(102);
            var jar = Obj<Enemy_罐子1>("EnemyList/罐子_1");
            At(2.5f, -4);
            Hold(Key.J, 0.05f);
            Run(4);
            Assert.True(jar._Is死亡);
            Assert.False(jar.gameObject.activeSelf);
            NoExceptions();
        }
    }
}
