using BELTELIO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Dialogue triggers in the maps: the typed panel, the entry's callback, repeatable lines and the 猪员外 quest.</summary>
    public class DialogueTests : LevelTest
    {
        [Fact]
        public void An_NPC_types_its_line_unlocks_定身术_when_closed_then_leaves_and_stays_gone()
        {
            NewGame();
            Go(102);
            At(-18);
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面, 1);
            Run(0.2f);
            var text = Object.FindObjectOfType<UI_InGame_对话>()._Text_对话文本.text;
            Assert.True(text.Length > 0 && "这定身法，你且收好。".StartsWith(text) && text.Length < 10, text);
            Assert.Equal((int)Enum_对话.定身术教程, Talk());
            Assert.True(Save._解锁_定身术);
            Assert.True(MyDataManager.Instance.F_判断对话(1002));
            Run(1);
            Assert.False(Map.transform.Find("对话_定身术教程/角色").gameObject.activeSelf);

            At(0);
            Go(102);
            At(-18);
            Run(0.5f);
            Assert.Equal(Enum_UIState.游戏主界面, UI._当前状态_只读);
            NoExceptions();
        }

        [Fact]
        public void A_repeatable_line_plays_on_every_entry_and_猪员外_opens_the_黄金之国_gate_once_the_醒酒石_is_found()
        {
            NewGame(AllBeaten);
            Go(602);
            At(15);
            Assert.Equal((int)Enum_对话.老马楼_可重复对话, Talk());
            At(0);
            At(15);
            Assert.Equal((int)Enum_对话.老马楼_可重复对话, Talk());

            Go(203);
            At(23);
            Assert.Equal((int)Enum_对话.黄袍员外任务1, Talk());
            Assert.Equal(1, Save._猪员外_阶段);
            At(0);
            Go(202);
            At(8, -4);
            Open();
            Assert.True(Save._获得醒酒石);
            Go(203);
            Assert.True(Map.transform.Find("黄金之国_门/门关闭").gameObject.activeSelf);
            At(23);
            Assert.Equal((int)Enum_对话.新朱员外任务解锁对话, Talk());
            Assert.Equal(4, Save._猪员外_阶段);
            Run(1);
            Assert.False(Map.transform.Find("黄金之国_门/门关闭").gameObject.activeSelf);
            At(20);
            Hold(UnityEngine.InputSystem.Key.D, 2f);
            InPlay();
            Assert.Equal(204, Map._MapID);
            NoExceptions();
        }
    }
}
