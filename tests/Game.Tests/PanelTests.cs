/*
 * Boots the game with or without the panel and test-entry boot options and starts a new game
 * through the menu buttons. It then checks what the panel's buttons do and whether map 603 shows
 * its 测试入口 object.
 */
using BELTELIO;
using Host;
using Xunit;

namespace Game.Tests
{
    /// <summary>The 歪瓜 panel as the host's --panel flag sets it up: its buttons in a running game.</summary>
    public class PanelTests : GameTest
    {
        /// <summary>
        /// Both flags go into BootOptions. The 测试入口 theory passes panel false, so only the entry
        /// flag differs between its cases.
        /// </summary>
        void NewGame(bool panel, bool 测试入口 = false)
        {
            Boot(new BootOptions { 面板 = panel, 测试入口 = 测试入口 });
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);
        }

        [Fact]
        public void 解锁精魄_unlocks_every_spirit_and_a_chapter_button_teleports_to_its_map()
        {
            NewGame(true);
            Click("Button_解锁精魄");
            // Ids 1005 through 1013 inclusive, which is nine spirits. The id goes into the failure
            // message.
            for (int id = 1005; id <= 1013; id++) Assert.True(MyDataManager.Instance.F_判断精魄是否已经解锁(id), $"{id}");

            Click("Btn_转送");
            Click("Btn_章节_1");
            Click("黑风山·林间");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);
            // The 黄风山·林间 button under chapter 1 must land in map 102.
            Assert.Equal(102, MapManager.Instance.F_得到当前地图()._MapID);
            NoExceptions();
        }

        [Fact]
        public void Without_the_flag_the_panel_is_hidden_and_its_buttons_take_no_click()
        {
            NewGame(false);
            Assert.False(UnityEngine.EventSystems.UIPointer.Click("Button_解锁精魄"));
            // Spirit 1006 stays locked, which shows the refused click changed nothing.
            Assert.False(MyDataManager.Instance.F_判断精魄是否已经解锁(1006));
        }
    

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void The_test_entry_in_603_is_there_only_with_the_flag(bool flag)
        {
            NewGame(false, flag);
            UI.F_通过传送区域切换场景(603, 0);
            RunUntil(() => MapManager.Instance.F_得到当前地图()._MapID == 603 && GameManager._CanPlay, 5);
            // Transform.Find returns null when there is no 测试入口 child, so both cases need it to be
            // present. Only activeSelf follows the flag.
            Assert.Equal(flag, MapManager.Instance.F_得到当前地图().transform.Find("测试入口").gameObject.activeSelf);
        }
    }
}
