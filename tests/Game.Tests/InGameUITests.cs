/*
 * Drives the in-game UI prefabs through game events, key taps and UI clicks, then checks what they
 * show and what they change: HUD bars and labels, the pause panel, the settings panel, the 修行
 * point panel and the mobile touch controls. Each test boots the game, and EnterPlay puts the UI
 * into play by setting panel visibility directly. Tap and Click then feed input through the player
 * loop. Pausing is checked through Time.timeScale, which the tests expect at 0 while a panel is
 * open and back at 1 once it closes.
 */
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The in-game UI prefabs (PC, the host's default, and mobile): HUD, pause menu, 修行 panel, touch controls.</summary>
    public class InGameUITests : GameTest
    {
        /// <summary>From the menu into play as the map change does it once a map is up (the maps are not part of this test).</summary>
        static UI_InGame EnterPlay()
        {
            // Sets panel visibility by hand, turning the menu off before the in-game panels come
            // on, then asks for the play state and waits up to 2 for it. The extra 0.2 lets fades
            // settle before the caller asserts.
            var d = UI._Data;
            d._UI_MainMenu._可见性 = false;
            d._UI_InGame._可见性 = true;
            d._UI_InGame.F_隐藏所有子面板();
            d._UI_InGame._InGame_Main._可见性 = true;
            d._UI_InGame._InGame_Main.F_设置技能的显示();
            UI.ChangeState(Enum_UIState.游戏主界面, false);
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面, 2);
            Run(0.2f);
            return d._UI_InGame;
        }

        /// <summary>
        /// Holds the key for exactly one 1/60 frame, so the press lands on one frame and the
        /// release on the next. The 0.3 run lets the panel fade or state change finish.
        /// </summary>
        static void Tap(Key key)
        {
            Keyboard.current.Press(key);
            PlayerLoop.Frame(1f / 60f);
            Keyboard.current.Release(key);
            Run(0.3f);
        }

        /// <summary>
        /// Finds a child by its transform path and returns its Text. A wrong path makes Find return
        /// null, so the chained GetComponent throws.
        /// </summary>
        static string TextOf(Component panel, string path) => panel.transform.Find(path).GetComponent<Text>().text;

        [Fact]
        public void Hud_follows_player_events_and_escape_pauses_with_play_time_cycle_and_items_until_continue()
        {
            Boot();
            var ui = EnterPlay();
            var hud = ui._InGame_Main;

            // The event values and the expected fill amounts agree as first argument over 100: 40
            // gives 0.4 and 5 gives 0.05.
            EventArgs_Player_生命_Change.Trigger(40, -60, 100, 100);
            EventArgs_Player_法力_Change.Trigger(5, -95, 100);
            EventArgs_Player_等级_Change.Trigger(7);
            EventArgs_Player_经验_Change.Trigger(30, 12, 120);
            Assert.Equal(0.4f, hud._能量条_生命._Img_实.fillAmount, 3);
            Assert.Equal(0.05f, hud._能量条_法力._Img_实.fillAmount, 3);
            Assert.True(hud._GO_定身术.transform.Find("底").gameObject.activeSelf);
            Assert.Equal(("7", "+12"), (hud._Text_等级.text, hud._Text_经验.text));
            // The experience label is expected fully shown 1 after the event and faded to 0 after
            // 3 more.
            Run(1);
            Assert.Equal(1f, hud._CG_经验.alpha, 3);
            Run(3);
            Assert.Equal(0f, hud._CG_经验.alpha);

            // These save values are written before Escape because the pause panel is expected to
            // show them when it opens. 125.5 seconds is 2 minutes and 5.5 seconds, asserted as
            // 2分05.5 with the seconds padded to two digits.
            var data = MyDataManager.Instance._Data_SL;
            data._周目 = 2;
            data._该存档游玩时间 = 125.5f;
            data._道具_103 = 3;
            Tap(Key.Escape);
            var pause = ui._InGame_Pause;
            Assert.Equal(Enum_UIState.游戏暂停界面, UI._当前状态_只读);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1f, pause._CG.alpha);
            Assert.StartsWith("当前存档游玩时间\n2分05.5", pause._Text_游戏时长.text);
            Assert.Equal("2周目", pause._Text_游戏周目.text);
            Assert.Equal("血丹 X 3", TextOf(pause._InGame_Pause_物品栏, "物品_103/Text"));
            Assert.False(pause._InGame_Pause_物品栏.transform.Find("物品_1001").gameObject.activeSelf);

            Click("Btn_继续游戏");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面, 1);
            Run(0.3f);
            Assert.Equal((1f, 0f), (Time.timeScale, pause._CG.alpha));
            // Escape both opens and closes the pause panel, so two taps after 继续游戏 must bring the
            // state back to play with time running.
            Tap(Key.Escape);
            Assert.Equal(Enum_UIState.游戏暂停界面, UI._当前状态_只读);
            Tap(Key.Escape);
            Assert.Equal((Enum_UIState.游戏主界面, 1f), (UI._当前状态_只读, Time.timeScale));
            NoExceptions();
        }

        [Fact]
        public void The_pause_settings_panel_takes_a_slider_drag_and_the_toggle_and_keeps_them_after_closing()
        {
            Boot();
            EnterPlay();
            Tap(Key.Escape);
            Click("Btn_调戏休整");
            Run(0.3f);
            // DragSlider returns false when the drag could not be made and leaves the reason in
            // UIPointer.Problem, which becomes the failure message.
            Assert.True(UIPointer.DragSlider("Slider_音效", 0.25f), UIPointer.Problem);
            Click("Toggle_固定摇杆");
            Assert.Equal(0.25f, AudioManager.Instance._AudioS_SFX.volume, 2);
            // Escape from the settings panel is expected to go straight back to play, not to the
            // pause panel.
            Tap(Key.Escape);
            Assert.Equal(Enum_UIState.游戏主界面, UI._当前状态_只读);
            Assert.True(UI._是固定摇杆);

            // Reopening the panel checks that it shows the stored values rather than its defaults.
            Tap(Key.Escape);
            Click("Btn_调戏休整");
            Run(0.3f);
            Assert.Equal(0.25f, UIPointer.Find("Slider_音效").GetComponent<Slider>().value, 2);
            Assert.True(UIPointer.Find("Toggle_固定摇杆").GetComponent<Toggle>().isOn);
            NoExceptions();
        }

        [Fact]
        public void The_talent_button_spends_a_point_and_the_panel_shows_what_is_left()
        {
            Boot();
            var ui = EnterPlay();
            var 加点 = ui._InGame_Main._UI_InGame_Main_修行._UI_加点;
            // Setting the level alone is expected to update the point label to 3, with no event
            // raised by the test.
            MyDataManager.Instance._玩家等级 = 3;
            Assert.Equal("3", 加点._Text_修行点数.text);

            Click("Btn_修行按钮");
            Assert.Equal(0f, Time.timeScale);
            int 攻击 = int.Parse(加点._Text_攻击.text);
            // Two clicks are asserted to spend only one point: the count for 1001 is 1, the points
            // go from 3 to 2 and the button reads 1/10.
            Click("Btn_加点_攻击");
            Click("Btn_加点_攻击");
            Assert.Equal(1, MyDataManager.Instance.F_Get_BtnID_加点点数(1001));
            Assert.Equal("2", 加点._Text_修行点数.text);
            Assert.Equal("1/10", TextOf(加点, "GO_Btns/Btn_加点_攻击/Text"));
            Assert.True(int.Parse(加点._Text_攻击.text) > 攻击);
            Assert.Equal("修行_升级", AudioManager.Instance._AudioS_UISFX.OneShots[^1].name);

            // Closing restores time and must keep the point already spent.
            Click("Btn_关闭修行");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(1, MyDataManager.Instance.F_Get_BtnID_加点点数(1001));
            NoExceptions();
        }

        [Fact]
        public void Mobile_touch_buttons_joystick_and_spell_wheel_drive_the_input_and_the_pause_button_pauses()
        {
            // PCUI false boots the mobile prefab, whose touch buttons raise the same input manager
            // events that the keys do.
            Boot(new BootOptions { PCUI = false });
            var hud = EnterPlay()._InGame_Main;
            var im = MyInputManager.Instance;
            int jump = 0, 化形 = 0;
            im._Key_Down_跳跃 += () => jump++;
            im._Key_Down_化形 += () => 化形++;
            Assert.True(UIPointer.Click("MyBtn_跳跃"));
            Assert.Equal(1, jump);

            // The HUD joystick must be the one the input manager reads, or dragging it would not
            // change Horizontal.
            Assert.Same(hud._自由摇杆, im._摇杆);
            Assert.True(UIPointer.Down("自由摇杆"));
            UIPointer.Drag((Vector2)hud._自由摇杆.transform.position + new Vector2(60, 0));
            Assert.True(MyInputManager.Horizontal > 0.5f);
            UIPointer.Up();

            // The wheel is expected open after a 0.1 hold. Releasing after a drag of 150 right and
            // 10 up must raise 化形 once and close the wheel.
            var wheel = hud.transform.Find("UI_InGame_Player_法术");
            Assert.True(UIPointer.Down(wheel.name));
            Run(0.1f);
            Assert.True(wheel.Find("轮盘").gameObject.activeSelf);
            UIPointer.Drag((Vector2)wheel.position + new Vector2(150, 10));
            UIPointer.Up();
            Run(0.1f);
            Assert.Equal(1, 化形);
            Assert.False(wheel.Find("轮盘").gameObject.activeSelf);

            Click("Btn_暂停游戏");
            Assert.Equal(Enum_UIState.游戏暂停界面, UI._当前状态_只读);
            NoExceptions();
        }
    }
}
