using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The minigame maps through the game's own map loading: each one's win or fail rule.</summary>
    public class MinigameTests : GameTest
    {
        static PlayerController P => GameManager.Instance._PC;
        static int MapID => MapManager.Instance.F_得到当前地图()._MapID;
        static PlayerItemDataInfo Save => MyDataManager.Instance._Data_SL;

        public override void Dispose()
        {
            Keyboard.current.Release(Key.J);
            base.Dispose();
        }

        static void InPlay() => RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);

        /// <summary>A new game, then through a door to the map's point, as a door in the map before it does.</summary>
        void EnterMap(int mapID, int point = 0)
        {
            Boot();
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            InPlay();
            UI.F_通过传送区域切换场景(mapID, point);
            RunUntil(() => MapManager.Instance.F_得到当前地图()?._MapID == mapID, 5);
            InPlay();
        }

        [Fact]
        public void 划龙舟_reaching_the_far_bank_saves_成功划船_and_lands_at_水帘洞()
        {
            EnterMap(641);
            MyDataManager.Instance.F_完成对话((int)Enum_对话.进入老猴子划船小游戏);
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.马楼划龙舟, P._FSM.currStateName);
            Assert.False(Save._成功划船);

            P.F_SetPos(new Vector2(400, 7.5f));
            RunUntil(() => MapID == 604, 5);
            InPlay();
            Assert.True(Save._成功划船);
            Assert.Equal(Player_StateName_Type.正常移动, P._FSM.currStateName);
            NoExceptions();
        }
    }
}
