/*
 * Enters a game as the player, with save changes applied through Enter's callback, and places a
 * 狼剑客 target. It taps keys to cast each spell and asserts on the player's state, the target's
 * health and the HUD. Unlocked fills a save with the four spell flags, spirits 1005 to 1014 and
 * forms 2001 to 2003. Other tests cover experience and levels, talent points, a loadout saved to
 * disk and reloaded, the fixed-joystick preference, 黄龙's heavy attack, and 沙二郎's charge against
 * 金甲犀.
 */
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The spells from the keys, unlocked by a save or by the game's own unlock calls, against a placed swordsman.</summary>
    public class PlayerSpellsTests : PlayerRun
    {
        /// <summary>
        /// Enumerable.Range(1005, 10) yields 1005 to 1014. AddRange appends to whatever the save
        /// already holds.
        /// </summary>
        static void Unlocked(PlayerItemDataInfo s)
        {
            s._解锁_聚形散气 = s._解锁_身外身法 = s._解锁_出租云 = s._解锁_AK = true;
            s._List_已解锁_精魄.AddRange(Enumerable.Range(1005, 10));
            s._List_已解锁_变身.AddRange(new[] { 2001, 2002, 2003 });
        }

        static EnemyAI_狼剑客 Target(float dx)
        {
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", dx);
            // Current and max health are both 100000, so any hit shows as health below 100000
            // without killing.
            狼._Data._Curr生命 = 狼._Data._MaxHP = 100000;
            return 狼;
        }

        static UI_InGame_Main Hud => UI._Data._UI_InGame._InGame_Main;
        /// <summary>
        /// Text of the status tip, read to see the refusal message.
        /// </summary>
        static string Tip => Object.FindObjectOfType<UI_InGame_Main_状态提示>()._Text_Tips.text;

        [Fact]
        public void 定身术_unlocked_by_its_dialogue_freezes_the_nearest_enemy_and_a_second_cast_is_refused_while_it_cools_down()
        {
            Enter();
            // Without the unlock, key 1 does nothing and the state stays 正常移动.
            Tap(Key.Digit1);
            Assert.Equal(Player_StateName_Type.正常移动, State);
            // The dialogue-end callback with event 解锁_定身术 is the game's own unlock path.
            GameManager.Instance.F_对话结束回调(0, (int)Enum_对话回调事件.解锁_定身术);
            Run(1.1f);
            // One target 12 units to the left and one 6 to the right: only the nearer one must be
            // frozen.
            var far = Target(-12);
            var 狼 = Target(6);
            float 法力 = D._Curr法力;
            Tap(Key.Digit1);
            Assert.Equal(Player_StateName_Type.定身术, State);
            // Mana falls by exactly skill 101's _法力消耗, checked to one decimal place.
            Assert.Equal(法力 - MyDataManager.F_Get_Player_技能(101)._法力消耗, D._Curr法力, 1);
            Until(Player_StateName_Type.正常移动, 1);
            Assert.True(狼._Is被定);
            Assert.False(far._Is被定);
            // A frozen target has its animator speed at 0.
            Assert.Equal(0f, 狼.GetComponent<Animator>().speed);
            // The CD overlay's fill is above 0.9 right after the cast.
            Assert.True(Hud._GO_定身术.transform.Find("CD").GetComponent<Image>().fillAmount > 0.9f);

            // A second cast during the cooldown keeps 正常移动 and shows 冷却中... in the tip.
            Tap(Key.Digit1);
            Assert.Equal(Player_StateName_Type.正常移动, State);
            Assert.Equal("冷却中...", Tip);
            NoExceptions();
        }

        [Fact]
        public void 聚形散气_leaves_a_decoy_and_a_light_press_from_it_is_破隐一击()
        {
            Enter(Unlocked);
            var 狼 = Target(8);
            // Freezes the target, so only the player's actions change its health.
            狼.F_定身(60);
            Tap(Key.Digit2);
            Assert.Equal(Player_StateName_Type.聚形散气, State);
            Assert.True(D._Is聚形散气);
            var decoy = Object.FindObjectOfType<EnemyAI_猴子猴孙_聚形散气>();
            Assert.NotNull(decoy);
            Run(0.5f);
            // J after 0.5 s inside 聚形散气 becomes 破隐一击, with time slowed to 0.8.
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.破隐一击, State);
            Assert.Equal(0.8f, Time.timeScale, 2);
            Until(Player_StateName_Type.正常移动, 2);
            Assert.True(狼._Data._Curr生命 < 100000);
            Assert.False(D._Is聚形散气);
            Run(0.6f);
            // Unity's overloaded == reports a destroyed object as null, so this checks the decoy
            // is gone 0.6 s later.
            Assert.True(decoy == null);
            NoExceptions();
        }

        [Fact]
        public void 身外身法_calls_monkeys_that_follow_the_player_and_fight_the_enemy()
        {
            Enter(Unlocked);
            Tap(Key.Digit3);
            Until(Player_StateName_Type.正常移动, 1);
            // The 聚形散气 decoy derives from EnemyAI_猴子猴孙, so it is filtered out of the count.
            var monkeys = Object.FindObjectsOfType<EnemyAI_猴子猴孙>().Where(m => m is not EnemyAI_猴子猴孙_聚形散气).ToArray();
            // The count must equal 身外身法数量 in the player SO data.
            Assert.Equal(MyDataManager.Instance._SOData_Player.身外身法数量, monkeys.Length);
            // Average x before holding D for 1.5 s. It must grow by more than 5.
            float x = monkeys.Average(m => m.transform.position.x);
            Hold(Key.D, 1.5f);
            Run(1);
            Assert.True(monkeys.Average(m => m.transform.position.x) > x + 5, "the monkeys followed");
            var 狼 = Target(6);
            // The target here is not frozen. The monkeys get 4 s to hurt it.
            Run(4);
            Assert.True(狼._Data._Curr生命 < 100000);
            NoExceptions();
        }

        [Theory]
        [InlineData(2001, "CG_广智")]
        [InlineData(2002, "CG_寅虎")]
        [InlineData(2003, "CG_黄龙")]
        public void 化形_takes_the_loadout_form_with_its_bars_and_strikes_until_the_key_ends_it(int form, string panel)
        {
            // The save equips the form under test. panel names the HUD field _<panel> that is read
            // by reflection below.
            Enter(s => { Unlocked(s); s._当前使用变身 = form; });
            var 狼 = Target(3);
            狼.F_定身(60);
            var ui = Hud._UI_化形;
            Tap(Key.Digit4);
            Assert.Equal(Player_StateName_Type.化形, State);
            Assert.Equal(1f, ui._CG.alpha);
            // Reflection reads the field "_" + panel, for example _CG_广智 for form 2001. That
            // form's group must be at alpha 1.
            Assert.Equal(1f, ((CanvasGroup)typeof(UI_InGame_Main_化形).GetField("_" + panel).GetValue(ui)).alpha);
            Assert.Equal(0f, Hud._CG_Player.alpha);
            Run(1.2f);
            // After 1.2 s the 神力 bar has started to drain.
            Assert.True(ui._能量条_神力._Img_实.fillAmount < 1);
            for (int i = 0; i < 6; i++) { Tap(Key.J); Run(0.3f); }
            Assert.True(狼._Data._Curr生命 < 100000);
            Run(3);
            // Key 4 again ends the form. 0.1 s later the two groups are swapped back and the
            // form's CD overlay is nearly full.
            Tap(Key.Digit4);
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.正常移动, State);
            Assert.Equal((0f, 1f), (ui._CG.alpha, Hud._CG_Player.alpha));
            Assert.True(Hud._GO_化形.transform.Find("CD").GetComponent<Image>().fillAmount > 0.9f);
            NoExceptions();
        }

        [Fact]
        public void Each_精魄_from_1005_to_1014_strikes_the_enemy_ahead_and_starts_its_cooldown()
        {
            Enter(Unlocked);
            // Seed 1 makes the random draws repeat between runs, including which 大呱呱 shapes come
            // up.
            Random.InitState(1);
            var mono = P.GetComponent<PlayerMono组件>();
            var 狼 = Target(3);
            Vector2 start = Pos;
            var 大呱呱 = new System.Collections.Generic.HashSet<int>();
            // One cast resets the skill CDs, puts the player and target back, refills and
            // refreezes the target, waits 1.1 s and presses Q.
            void Cast(int id)
            {
                MyDataManager.Instance._Data_SL._当前使用精魄 = id;
                // Called between casts, so each cast's first Q is taken while its trailing Q is
                // refused.
                D.F_重生技能CD();
                P.F_SetPos(start);
                狼.transform.position = start + new Vector2(3, 0);
                狼._Data._Curr生命 = 100000;
                狼.F_定身(60);
                Run(1.1f);
                Tap(Key.Q);
                Assert.Equal(Player_StateName_Type.精魄, State);
                // The flasks and fireballs fly to a spot ahead: the enemy waits there.
                var 形 = new[] { mono._Mono组件_大呱呱2, mono._Mono组件_大呱呱3, mono._Mono组件_大呱呱4, mono._Mono组件_大呱呱5, mono._Mono组件_大呱呱6 };
                // FindIndex gives -1 when none of the five is active, so n becomes 1 and nothing
                // is recorded. Otherwise indexes 0 to 4 map to shapes 2 to 6.
                int n = System.Array.FindIndex(形, m => m.gameObject.activeSelf) + 2;
                if (n > 1) 大呱呱.Add(n);
                // Moves the target ahead for the cast: 12.5 for spirit 1011, 9.5 for shape 4, 8.5
                // for shape 5, and 3 otherwise.
                狼.transform.position = start + new Vector2(id == 1011 ? 12.5f : n == 4 ? 9.5f : n == 5 ? 8.5f : 3, 0);
                Until(Player_StateName_Type.正常移动, 5);
                Run(2);
                Assert.True(狼._Data._Curr生命 < 100000, $"精魄 {id}");
                // A second Q right after is refused, which shows the cooldown started.
                Tap(Key.Q);
                Assert.Equal(Player_StateName_Type.正常移动, State);
            }
            // 大呱呱 first, before any other spirit or swing has set a hitbox's damage.
            for (int n = 0; n < 30 && 大呱呱.Count < 5; n++) Cast(1014);
            for (int id = 1005; id <= 1013; id++) Cast(id);
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, 大呱呱.OrderBy(n => n));
            NoExceptions();
        }

        [Fact]
        public void 出租云_is_called_after_its_ring_and_AK_fires_bullets_while_the_attack_is_held()
        {
            Enter(Unlocked);
            // Key C casts 出租云. A C_出租云 object must exist once the state ends.
            Tap(Key.C);
            Assert.Equal(Player_StateName_Type.出租云, State);
            Until(Player_StateName_Type.正常移动, 2);
            Assert.NotNull(Object.FindObjectOfType<C_出租云>());

            var 狼 = Target(6);
            狼.F_定身(60);
            // F enters AK, J held for 1 s fires, and F again leaves.
            Tap(Key.F);
            Assert.Equal(Player_StateName_Type.AK, State);
            Keyboard.current.Press(Key.J);
            Run(1);
            Keyboard.current.Release(Key.J);
            Assert.True(狼._Data._Curr生命 < 100000);
            Tap(Key.F);
            Assert.Equal(Player_StateName_Type.正常移动, State);
            NoExceptions();
        }

        [Fact]
        public void Experience_from_a_kill_and_from_打坐_raises_the_level_with_its_HUD_sound_修行点_and_bean()
        {
            // Level 3 with 249 experience: the kill below lifts the level to 4.
            Enter(s => { s._Player等级 = 3; s._Player经验 = 249; });
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 2);
            // With 1 health, one light swing kills.
            狼._Data._Curr生命 = 1;
            Tap(Key.J);
            RunUntil(() => 狼._Data._Is死亡, 1);
            Assert.Equal(4, D._Curr等级);
            Assert.Equal("4", Hud._Text_等级.text);
            Assert.True(Hud._CG_等级.alpha > 0);
            Assert.Contains(AudioManager.Instance._AudioS_SFX.OneShots, c => c.name == "升级");
            // The 修行点数 text reads 4 at level 4, just as it reads 6 at level 6 in the next test.
            Assert.Equal("4", Hud._UI_InGame_Main_修行._UI_加点._Text_修行点数.text);
            Until(Player_StateName_Type.正常移动, 1);

            // 打坐 with argument 1 at the player's position lifts the level to 5 and the bean cap to
            // 2, and writes the level into the save. A second 打坐 leaves the level at 5.
            GameManager.Instance.F_打坐(1, Pos);
            Assert.Equal(Player_StateName_Type.打坐, State);
            Assert.Equal((5, 2), (D._Curr等级, D.F_获取当前豆子上限()));
            Assert.Equal(5, MyDataManager.Instance._Data_SL._Player等级);
            Until(Player_StateName_Type.正常移动, 2);
            GameManager.Instance.F_打坐(1, Pos);
            Assert.Equal(5, D._Curr等级);
            NoExceptions();
        }

        [Fact]
        public void A_talent_point_raises_the_player_numbers_when_the_panel_closes_and_重置_gives_the_points_back()
        {
            Enter(s => s._Player等级 = 6);
            var 加点 = Hud._UI_InGame_Main_修行._UI_加点;
            Assert.Equal("6", 加点._Text_修行点数.text);
            float 攻击 = D._攻击力, 生命 = D._Max生命;
            Tap(Key.Tab);
            // Opening the panel with Tab pauses the game.
            Assert.Equal(0f, Time.timeScale);
            Click("Btn_加点_攻击");
            Click("Btn_加点_攻击");
            Click("Btn_加点_生命");
            Click("Btn_加点_生命");
            // 棍花 stops at its cap of 3: the button no longer takes clicks.
            for (int i = 0; i < 8 && UnityEngine.EventSystems.UIPointer.Click("Btn_加点_棍花"); i++) Run(0.1f);
            Assert.Equal("3/3", 加点._GO_Btns.transform.Find("Btn_加点_棍花/Text").GetComponent<Text>().text);
            // The clicks above leave 1 of the 6 points.
            Assert.Equal("1", 加点._Text_修行点数.text);
            Click("Btn_关闭修行");
            Assert.Equal(1f, Time.timeScale);
            // Two attack points add 2 to _攻击力 and two life points add 20 to _Max生命, both applied
            // when the panel closes.
            Assert.Equal(攻击 + 2, D._攻击力, 2);
            Assert.Equal(生命 + 20, D._Max生命, 2);

            Tap(Key.Tab);
            // 重置 gives all 6 points back. On close, both numbers return to their starting values.
            Click("Btn_重置");
            Assert.Equal("6", 加点._Text_修行点数.text);
            Click("Btn_关闭修行");
            Assert.Equal((攻击, 生命), (D._攻击力, D._Max生命));
            NoExceptions();
        }

        [Fact]
        public void A_loadout_chosen_in_the_panel_is_saved_and_the_next_map_load_plays_it()
        {
            Enter(s => { Unlocked(s); s._List_已解锁_套装.Add(4002); });
            Tap(Key.Tab);
            Click("Btn_装配");
            Click("Btn_主要装配_变身");
            Click("选项_变身_3");
            Click("选项_变身_3");
            Click("Btn_主要装配_套装");
            Click("选项_套装_2");
            Click("选项_套装_2");
            Click("Btn_关闭修行");
            // Reads the save file written on close from SaveDir and parses it with JsonUtility.
            var saved = JsonUtility.FromJson<PlayerItemDataInfo>(System.IO.File.ReadAllText(System.IO.Path.Combine(SaveDir, "PlayerItemDataInfo.json")));
            Assert.Equal((2003, 4002), (saved._当前使用变身, saved._当前使用套装));

            // PlayerLoop.Reset followed by Continue reloads the game from that save.
            PlayerLoop.Reset();
            Continue();
            var mono = P.GetComponent<PlayerMono组件>();
            // After the reload: the 大圣 animator controller, a bean cap of 4, form 2003's icon on
            // the HUD, and 黄龙's component active on the cast.
            Assert.Same(mono._AniC_大圣, mono._Ani.runtimeAnimatorController);
            Assert.Equal(4, D.F_获取当前豆子上限());
            Assert.Equal(MyDataManager.F_Get_Player_技能(2003)._技能图标, Hud._Img_化形_头像.sprite);
            Tap(Key.Digit4);
            Assert.Equal(Player_StateName_Type.化形, State);
            Assert.True(mono._Mono组件_黄龙.gameObject.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void The_saved_固定摇杆_setting_reaches_the_mobile_HUD_as_the_fixed_joystick()
        {
            // The preference is written before Enter, and the mobile HUD is chosen with PCUI
            // false.
            PlayerPrefs.SetInt("_Toggle_固定摇杆", 1);
            Enter(null, new Host.BootOptions { PCUI = false });
            Assert.True(UI._是固定摇杆);
            Assert.True(Hud._固定摇杆.gameObject.activeSelf);
            Assert.False(Hud._自由摇杆.gameObject.activeSelf);
            // The input manager's joystick must be that same fixed-joystick object.
            Assert.Same(Hud._固定摇杆, MyInputManager.Instance._摇杆);
            NoExceptions();
        }

        [Fact]
        public void 黄龙_can_be_hit_again_once_its_空中龙车_has_landed()
        {
            Enter(s => { Unlocked(s); s._当前使用变身 = 2003; });
            Tap(Key.Digit4);
            var 化形 = (PlayerState_化形)P._FSM.currState;
            // Reads the state's private data and its inner state machine through reflection.
            const System.Reflection.BindingFlags f = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var data = (PlayerState_化形Data)typeof(PlayerState_化形).GetField("_Data_化形", f).GetValue(化形);
            var fsm = (BELTELIO_FSM<TypeName_化形, PlayerState_化形_Base>)typeof(PlayerState_化形).GetField("_FSM_化形", f).GetValue(化形);
            // A full 蓄力 makes K start 重攻击.
            data._Curr蓄力 = 1;
            Tap(Key.K);
            Assert.Equal(TypeName_化形.重攻击, fsm.currStateName);
            RunUntil(() => fsm.currStateName == TypeName_化形.正常移动, 4);
            float hp = data._Curr生命;
            // Hitbox(10) is switched on for 0.1 s once 正常移动 is back. The form's own health must
            // fall.
            Hitbox(10).SetActive(true);
            Run(0.1f);
            Assert.True(data._Curr生命 < hp);
            NoExceptions();
        }

        [Fact]
        public void 沙二郎s_charge_is_a_heavy_blow_that_lands_on_金甲犀s_guarded_front()
        {
            // Equips spirit 1008 and marks 金甲犀boss战开幕 finished.
            Enter(s => { Unlocked(s); s._当前使用精魄 = 1008; s._List_对话类型_ID_已完成.Add((int)Enum_对话.金甲犀boss战开幕); });
            var prefab = (GameObject)AssetLoader.Load("Assets/_03_Prefabs/Boss/金甲犀.prefab", typeof(GameObject));
            var 犀 = Object.Instantiate(prefab, (Vector3)(Pos + new Vector2(3, 0)), Quaternion.identity).GetComponent<EnemyAI_金甲犀>();
            // Scale x -1 turns the boss to face left, toward the player 3 units to its left.
            犀.transform.localScale = new Vector3(-1, 1, 1);
            Run(0.1f);
            犀.F_定身(60);
            float hp = 犀._Data._Curr生命;
            // Turns the player to face right, into the boss's front.
            P.F_玩家转向_强制(1);
            Tap(Key.Q);
            Assert.Equal(Player_StateName_Type.精魄, State);
            Until(Player_StateName_Type.正常移动, 3);
            Assert.True(犀._Data._Curr生命 < hp);
            NoExceptions();
        }
    }
}
