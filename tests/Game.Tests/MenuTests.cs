/*
 * Clicks through the main menu prefab and checks what each button does. This covers loading at
 * boot into the Game scene, continuing or starting a new cycle, the repeat-cycle gate, settings,
 * help, author links, quit, and the like or coin bonus. Reboot resets the player loop and boots
 * again, which is how the tests check that settings, the help-seen flag and the bonus persist. Get
 * finds a named UI object through UIPointer and returns one of its components.
 */
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu's jobs, clicked through the real UI_MainMenu prefab.</summary>
    public class MenuTests : GameTest
    {
        /// <summary>
        /// The beaten flag of this boss shows whether a save was kept or reset.
        /// </summary>
        const Enum_Enemy Boss = Enum_Enemy.大圣残躯;

        /// <summary>A new run of the game on the same save folder.</summary>
        void Reboot(BootOptions options = null)
        {
            PlayerLoop.Reset();
            Boot(options);
        }

        static T Get<T>(string name) where T : Component => UIPointer.Find(name).GetComponent<T>();

        [Fact]
        public void Boot_fills_the_bar_and_hands_over_to_the_game_scene_main_menu()
        {
            // One frame lets the launcher exist, so its bar and label are captured before it hands
            // over and is removed.
            Scenes.Start(new BootOptions());
            PlayerLoop.Frame(1f / 60f);
            var launcher = Object.FindObjectOfType<Launcher>();
            var (bar, text) = (launcher._Slider_进度, launcher._Text_进度);
            RunUntil(() => Object.FindObjectOfType<UI_MainMenu>() != null, 20);
            Run(1f);
            // After the hand-over the bar reads full, the active scene is Game, the launcher is
            // gone, and the menu shows its version and frame rate. With 1/60 frames, the rate
            // reads 60.00.
            Assert.Equal((1f, "场景加载成功!"), (bar.value, text.text));
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            Assert.Null(Object.FindObjectOfType<Launcher>());
            Assert.Equal(("v1.0", "FPS:60.00"), (Get<Text>("Text_版本号").text, Get<Text>("Text_帧率").text));
            var m = MyDataManager.Instance;
            // All eight data assets must be loaded, and the 开始游戏 button must hold the initial
            // selection.
            Assert.All(new Object[] { m._SOData_Player, m._SOData_PlayerLevel, m._SOData_PlayerOther, m._SOData_Enemy, m._SOData_对话, m._SOData_Map, m._SOData_Prop, m._SOData_Audio }, so => Assert.True(so != null));
            Assert.Equal(Get<Button>("Btn_开始游戏").gameObject, EventSystem.current.currentSelectedGameObject);
            NoExceptions();
        }

        [Theory]
        [InlineData("Btn_开始游戏", true)]
        [InlineData("Btn_新的轮回", false)]
        public void Start_keeps_the_save_and_a_new_cycle_resets_it_both_into_the_map_change(string button, bool kept)
        {
            // The boss is beaten before either button is clicked, so the flag afterwards tells
            // whether the save was kept. 新的轮回 appears only after 载入游戏, and both buttons must enter
            // the map change with _Is重生 set.
            Boot();
            MyDataManager.Instance.F_击败Boss((int)Boss);
            Assert.Null(UIPointer.Find("Btn_新的轮回"));
            Click("Btn_载入游戏");
            Click(button);
            Assert.Equal(Enum_UIState.切换地图, UI._当前状态_只读);
            Assert.True(UI._Data._Is重生);
            Assert.Equal(kept, MyDataManager.Instance.F_判断Boss是否已经击败((int)Boss));
        }

        [Fact]
        public void Repeat_cycle_opens_once_the_configured_boss_is_beaten()
        {
            // 再入轮回 stays disabled until the configured boss is beaten in the save. After a reboot
            // it is enabled and labelled 2周目, and clicking it must set 周目 to 2 and clear the boss.
            var options = new BootOptions { 再入轮回Boss = Boss };
            Boot(options);
            Click("Btn_载入游戏");
            Assert.False(Get<Button>("Btn_再入轮回").interactable);
            MyDataManager.Instance.F_击败Boss((int)Boss);

            Reboot(options);
            Click("Btn_载入游戏");
            Assert.True(Get<Button>("Btn_再入轮回").interactable);
            Assert.Equal("2周目", Get<Text>("Btn_再入轮回_白字").text);
            Click("Btn_再入轮回");
            Assert.Equal(Enum_UIState.切换地图, UI._当前状态_只读);
            Assert.Equal(2, MyDataManager.Instance._Data_SL._周目);
            Assert.False(MyDataManager.Instance.F_判断Boss是否已经击败((int)Boss));
        }

        [Fact]
        public void Settings_drive_the_volumes_and_are_kept_for_the_next_run()
        {
            Boot();
            Assert.Null(UIPointer.Find("Slider_音乐"));
            Click("Btn_调息休整");
            // Setting Slider.value invokes its change event. The 音效 slider is expected to set both
            // the UI and the game effect sources.
            Get<Slider>("Slider_音乐").value = 0.3f;
            Get<Slider>("Slider_音效").value = 0.4f;
            Click("Toggle_固定摇杆");
            var audio = AudioManager.Instance;
            Assert.Equal((0.3f, 0.4f, 0.4f), (audio._AudioS_BGM.volume, audio._AudioS_UISFX.volume, audio._AudioS_SFX.volume));
            Click("Btn_调息休整");
            Assert.Null(UIPointer.Find("Slider_音乐"));

            // After a reboot the volumes must already apply before the panel opens, and the panel
            // must show the stored values and toggle.
            Reboot();
            audio = AudioManager.Instance;
            Assert.Equal((0.3f, 0.4f), (audio._AudioS_BGM.volume, audio._AudioS_SFX.volume));
            Click("Btn_调息休整");
            Assert.Equal((0.3f, 0.4f, true), (Get<Slider>("Slider_音乐").value, Get<Slider>("Slider_音效").value, Get<Toggle>("Toggle_固定摇杆").isOn));
        }

        [Fact]
        public void Help_opens_and_closes_and_remembers_it_was_seen()
        {
            Boot();
            // GameObject.Find returns only active objects, so the help content must be active even
            // while its alpha is 0.
            var help = GameObject.Find("CG_教学内容").GetComponent<CanvasGroup>();
            Click("Btn_教学");
            Run(0.3f);
            Assert.Equal((1f, 1f), (help.alpha, help.transform.localScale.x));
            Click("Btn_教学");
            Run(0.3f);
            Assert.Equal(0f, help.alpha);
            // Opening help once must store that it was seen, which reads back as 0 after a reboot.
            Reboot();
            Assert.Equal(0, UI_MainMenu_教学._没有点击过教学);
        }

        [Fact]
        public void Author_names_show_their_links_and_the_links_and_favourite_open_urls()
        {
            Boot();
            // A link button shows only after its name is clicked. ClickNothing closes the first
            // one before the second name is clicked, and the three opened addresses are expected
            // in click order.
            Assert.Null(UIPointer.Find("Btn_Link_zaltatix"));
            Click("Btn_zaltatix");
            Run(0.5f);
            Click("Btn_Link_zaltatix");
            UIPointer.ClickNothing();
            Run(0.5f);
            Click("Btn_torvenex");
            Run(0.5f);
            Click("Btn_Link_torvenex");
            Click("Btn_收藏");
            Assert.Equal(new[] { "https://creator-one.example/profile", "https://creator-two.example/profile", "https://video.example/watch" }, Application.OpenedURLs);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Quit_quits_or_shows_the_store_builds_panel(bool biligame)
        {
            // With the boot option set, quitting shows a panel instead of asking the application
            // to quit. Without it, quit is requested and no panel appears.
            Boot(new BootOptions { Biligame = biligame });
            Click("Btn_退出游戏");
            Assert.Equal(!biligame, Application.QuitRequested);
            Assert.Equal(biligame, UIPointer.Find("GO_biligame") != null);
        }

        [Fact]
        public void Like_or_coin_raises_the_health_bonus_once_and_it_survives_a_reboot()
        {
            Boot();
            // One coin click is expected, after 1.6, to set the bonus to 1.2, fill the like
            // button's icon and show the thanks text. Both must read back the same after a reboot.
            var thanks = GameObject.Find("CG_三连成功文本提示").GetComponent<CanvasGroup>();
            Assert.Equal(0f, thanks.alpha);
            Click("Btn_投币");
            Run(1.6f);
            Assert.Equal(1.2f, MyDataManager.Instance._已三连);
            Assert.Equal((1f, 1f), (Get<Button>("Btn_点赞").transform.GetChild(0).GetComponent<Image>().fillAmount, thanks.alpha));
            Reboot();
            Assert.Equal(1.2f, MyDataManager.Instance._已三连);
            Assert.Equal(1f, GameObject.Find("CG_三连成功文本提示").GetComponent<CanvasGroup>().alpha);
        }
    }
}
