/*
 * Runs the chapter 5–6 boss fights through the live game loop. Enter writes the 上香 map and any
 * beaten bosses into the save, clicks Btn_开始游戏 and waits for that map; Talk, Press, Hit and Kill
 * then act on the running scene. The tests check dialogue IDs, BGM clip names, exit locks, the
 * chest and 筋斗云 portal, and the save file. Several tests call Restart and Enter again to see what
 * the save carried over. Boot, Restart, Click, Run, RunUntil and the UI, Map, P and SaveDir
 * lookups come from GameTest.
 */
using System.IO;
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>Chapter 5–6 bosses met as the game meets them: a save at the boss's map, 开始游戏, the map's 上香点 generator.</summary>
    public class BossLateTests : GameTest
    {

        /// <summary>Boots, puts the save's 上香 point at the map (with bosses already beaten) and continues there.</summary>
        void Enter(int mapID, params Enum_Enemy[] beaten)
        {
            Boot();
            // Boot has already built the menu from the save on disk, so passing 大圣残躯 in beaten
            // only works when an earlier run saved that kill; otherwise this assertion fails
            // before the map is entered.
            Assert.Equal(beaten.Contains(Enum_Enemy.大圣残躯), 再入轮回.interactable);
            // The map ID and the kills are written before the click, because the click is what
            // starts loading the map.
            MyDataManager.Instance._Data_SL._上香地图ID = mapID;
            foreach (var b in beaten) MyDataManager.Instance.F_击败Boss((int)b);
            Click("Btn_开始游戏");
            // The null-conditional keeps the wait false until some MapController exists. Both
            // conditions must hold within 8 s: the right map ID and the UI out of 切换地图.
            RunUntil(() => Object.FindObjectOfType<MapController>()?._MapID == mapID && UI._当前状态_只读 != Enum_UIState.切换地图, 8);
            // The extra half second lets the map finish starting before the caller checks the
            // boss, the dialogue and the BGM.
            Run(0.5f);
        }

        /// <summary>Presses keys until the open dialogue is over; returns the IDs it showed.</summary>
        static int Talk()
        {
            // The ID is read before any key press, so the value returned is the dialogue queued
            // when Talk was called.
            int id = UI._Data._下一个对话ID;
            // Each Press takes 0.3 s (0.1 held plus 0.2 after release), so 40 presses allow about
            // 12 s before the assertion below fails.
            for (int i = 0; i < 40 && UI._当前状态_只读 == Enum_UIState.对话界面; i++) Press();
            Assert.NotEqual(Enum_UIState.对话界面, UI._当前状态_只读);
            return id;
        }

        /// <summary>
        /// Space is held and then released with time run between, so the game sees both a press and
        /// a release.
        /// </summary>
        static void Press()
        {
            Keyboard.current.Press(Key.Space);
            Run(0.1f);
            Keyboard.current.Release(Key.Space);
            Run(0.2f);
        }

        /// <summary>Kills the boss with a blow from fromX; the 得胜 banner shows its name and two key presses pass it.</summary>
        static void Kill(EnemyAI_Boss boss, float fromX, string name)
        {
            // 99999 is used to finish the boss in one blow. fromX picks the side the blow comes
            // from, which matters for bosses that turn frontal hits away.
            Hit(boss, 99999, fromX);
            Run(2f);
            // The banner's name text is checked after 2 s, which also confirms the death path
            // reached the 得胜 UI.
            Assert.Equal(name, UI._Data._UI_InGame._UI_InGame_得胜._Text_Name.text);
            Press();
            Press();
        }

        /// <summary>A hit as the player's hitbox sends it, from the given x.</summary>
        static void Hit(EnemyAI_Base e, float dmg, float fromX) => e.BeAttack(new AttackInfo
        {
            atk_生命 = dmg, atk_僵直 = 0, atk_击退力度 = 0, atk_Pos = new Vector2(fromX, e.transform.position.y), atk_有僵直 = false,
        });

        /// <summary>
        /// The button is looked up by its path under UI_MainMenu on every read. With no UI_MainMenu
        /// in the scene, FindObjectOfType returns null and the read throws.
        /// </summary>
        static UnityEngine.UI.Button 再入轮回 => Object.FindObjectOfType<UI_MainMenu>().transform.Find("Btns/Panel_载入游戏/Btn_再入轮回").GetComponent<UnityEngine.UI.Button>();

        /// <summary>
        /// SingleOrDefault gives null when the boss is absent and throws when there are two, so
        /// callers also catch a doubled spawn.
        /// </summary>
        static T Boss<T>() where T : EnemyAI_Boss => Object.FindObjectsOfType<T>().SingleOrDefault();

        [Fact]
        public void 金甲犀_spawns_in_601_hits_the_player_dies_to_the_victory_banner_and_rewards_then_stays_beaten()
        {
            Enter(601);
            var boss = Boss<EnemyAI_金甲犀>();
            Assert.NotNull(boss);
            // The fight opens inside a dialogue, so Talk below must get through it before the
            // fight runs.
            Assert.Equal(Enum_UIState.对话界面, UI._当前状态_只读);
            Assert.Equal((int)Enum_对话.金甲犀boss战开幕, Talk());
            Assert.True(boss._Data_Boss._UI_BossHP._可见性);
            Assert.Equal("云宫迅音 战斗", AudioManager.Instance._AudioS_BGM.clip.name);
            // During the fight every exit is locked and not yet unlocked.
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁 && !d._已上锁_解锁));
            var gen = Map.GetComponentInChildren<C_Boss生成器>();
            Assert.False(gen._传送区域_筋斗云_Boss.gameObject.activeSelf);
            Assert.False(gen._C_宝箱_Boss.gameObject.activeSelf);

            float hp = P._Data._Curr生命;
            // Waits up to 20 s for the boss to take player health below what it was.
            RunUntil(() => P._Data._Curr生命 < hp, 20);

            // Frontal hits clang off outside its poise-ignoring moves; from behind the blow lands.
            RunUntil(() => boss._FSM.currStateName == EnemyStateName_Type.站立, 6);
            // Example: facing is +1 with the boss at x 10. The 100-damage blow then comes from x
            // 13, in front, and must leave HP unchanged; the kill comes from x 7, behind.
            float bhp = boss._Data._Curr生命;
            float facing = boss.transform.localScale.x;
            Hit(boss, 100, boss.transform.position.x + facing * 3);
            Assert.Equal(bhp, boss._Data._Curr生命);
            // The death position is kept so the chest's landing spot can be checked against it.
            Vector2 at = boss.transform.position;
            Kill(boss, at.x - facing * 3, "金甲犀");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面, 2);
            Assert.Equal((int)Enum_对话.金甲犀boss战结束, Talk());
            Assert.True(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.金甲犀));
            // The reward is checked as the text 20601 inside the saved item JSON, which shows the
            // reward reached the file.
            Assert.Contains("20601", File.ReadAllText(Path.Combine(SaveDir, "PlayerItemDataInfo.json")));
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));
            Assert.True(gen._C_宝箱_Boss.gameObject.activeSelf);
            // The chest must land within 2 of where the boss stood when it died.
            Assert.True(Vector2.Distance(at, gen._C_宝箱_Boss.transform.position) < 2);
            // The portal, the normal BGM and the removal of the HP bar are checked only after the
            // boss object is destroyed.
            RunUntil(() => boss == null, 6);
            Assert.True(gen._传送区域_筋斗云_Boss.gameObject.activeSelf);
            Assert.Equal("黑神话_悟空", AudioManager.Instance._AudioS_BGM.clip.name);
            Assert.Null(Object.FindObjectOfType<ItemUI_BossHP>());
            NoExceptions();

            Restart();
            Enter(601);
            // After the restart the save marks 金甲犀 as beaten, so no boss spawns; the portal and
            // the chest are already there.
            Assert.Null(Boss<EnemyAI_金甲犀>());
            gen = Map.GetComponentInChildren<C_Boss生成器>();
            Assert.True(gen._传送区域_筋斗云_Boss.gameObject.activeSelf && gen._C_宝箱_Boss.gameObject.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void 碧臂螂_below_66_percent_turns_to_phase_2_with_its_move_list_and_attack_and_takes_no_hits_while_it_turns()
        {
            Enter(611);
            var boss = Boss<EnemyAI_碧臂螂>();
            Talk();
            var mono = boss._Data._Mono组件;
            // Assert.Same checks that the move controller holds the boss's own phase-1 list
            // object, not a copy.
            Assert.Same(boss._List_招式名字_1, mono._Enemy出招控制器._List_招式名字);
            // 35% of MaxHP taken from full leaves 65%, under the 66% threshold. The turn has not
            // started when BeAttack returns; it starts on a later update.
            Hit(boss, boss._Data._MaxHP * 0.35f, boss.transform.position.x - 3);
            Assert.False(boss._转阶段中);
            RunUntil(() => boss._转阶段中, 10);
            Assert.True(mono._Ani.GetCurrentAnimatorStateInfo(0).IsName("攻击_转阶段"));
            Assert.Same(boss._List_招式名字_2, mono._Enemy出招控制器._List_招式名字);
            // Phase 2 raises the attack to 75, which is 50 × 1.5.
            Assert.Equal(50 * 1.5f, boss._Data._Atk);
            float hp = boss._Data._Curr生命;
            Hit(boss, 100, boss.transform.position.x - 3);
            // A hit during the turn leaves HP unchanged.
            Assert.Equal(hp, boss._Data._Curr生命);
            RunUntil(() => !boss._转阶段中, 3);
            Hit(boss, 100, boss.transform.position.x - 3);
            // After the turn the same 100-damage hit lands in full.
            Assert.Equal(hp - 100, boss._Data._Curr生命);
            NoExceptions();
        }

        [Fact]
        public void 大圣残躯_sends_clones_turns_at_60_percent_and_once_beaten_enables_再入轮回_in_the_menu()
        {
            Enter(605);
            var boss = Boss<EnemyAI_大圣残躯>();
            Assert.Equal((int)Enum_对话.大圣残躯boss战前, Talk());
            Assert.Equal("大圣残躯Bgm", AudioManager.Instance._AudioS_BGM.clip.name);
            // The boss must send at least one 大圣残躯_分身 within 30 s before it is hit.
            RunUntil(() => Object.FindObjectOfType<EnemyAI_大圣残躯_分身>() != null, 30);
            // A 45% cut from full leaves 55%, under 60%. The glow and the phase-2 move list hold
            // as soon as BeAttack returns.
            Hit(boss, boss._Data._MaxHP * 0.45f, boss.transform.position.x - 3);
            Assert.True(boss._GO_发光器.activeSelf);
            Assert.Same(boss._List_招式名字_2, boss._Data._Mono组件._Enemy出招控制器._List_招式名字);
            Kill(boss, boss.transform.position.x - 3, "大圣残躯");
            // The beaten record can come up to 3 s after the banner is passed.
            RunUntil(() => MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.大圣残躯), 3);
            NoExceptions();

            Restart();
            Boot();
            // Boot alone, with no map entered, shows the saved kill as an enabled 再入轮回 button.
            Assert.True(再入轮回.interactable);
        }

        [Fact]
        public void 大圣残躯_death_shows_the_605_dialogue_6018_through_the_generators_UnityEvents_and_it_opens_once()
        {
            Enter(605);
            Talk();
            // The post-fight dialogue object is a child of the map and stays inactive while the
            // boss lives.
            var talk = Map.transform.Find("对话_打完大圣残躯之后的对话").GetComponent<C_对话>();
            Assert.False(talk.gameObject.activeSelf);
            var boss = Boss<EnemyAI_大圣残躯>();
            Kill(boss, boss.transform.position.x - 3, "大圣残躯");
            RunUntil(() => talk.gameObject.activeSelf, 3);
            // The player is moved onto the trigger to open the dialogue.
            P.transform.position = talk.transform.position;
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面, 2);
            Assert.Equal((int)Enum_对话.打完大圣残躯之后的对话, Talk());
            Run(1f);
            // Once the dialogue is done, the character object is hidden.
            Assert.False(talk._GO_对话角色.activeSelf);
            // Leaving the trigger by 8 and coming back must not reopen the dialogue, so it plays
            // only once.
            P.transform.position = talk.transform.position + Vector3.left * 8;
            Run(0.3f);
            P.transform.position = talk.transform.position;
            Run(0.5f);
            Assert.NotEqual(Enum_UIState.对话界面, UI._当前状态_只读);
            NoExceptions();

            // Beaten before: the generator's _Event_Boss已死亡 shows it again.
            Restart();
            // 大圣残躯 is passed as beaten, which matches the menu check in Enter because the kill
            // above was saved before Restart.
            Enter(605, Enum_Enemy.大圣残躯);
            talk = Map.transform.Find("对话_打完大圣残躯之后的对话").GetComponent<C_对话>();
            Assert.True(talk.gameObject.activeSelf);
        }

        [Fact]
        public void 火焰山土地_in_502_keeps_the_level_part_away_while_it_lives_and_its_two_part_death_lands_the_portal()
        {
            Enter(502);
            Assert.Equal((int)Enum_对话.火焰山土地前置_上, Talk());
            var part = Map.transform.Find("火焰山土地").gameObject;
            // The 火焰山土地 level object stays inactive while the boss lives.
            Assert.False(part.activeSelf);
            var gen = Map.GetComponentInChildren<C_Boss生成器>();
            var boss = Boss<EnemyAI_火焰山土地>();
            Kill(boss, boss.transform.position.x - 3, "火焰山土地");
            // The death plays the 战后_上 dialogue and also records 战后_下 as done, without a second
            // Talk.
            Assert.Equal((int)Enum_对话.火焰山土地战后_上, Talk());
            Assert.True(MyDataManager.Instance.F_判断对话((int)Enum_对话.火焰山土地战后_下));
            Assert.True(gen._C_宝箱_Boss.gameObject.activeSelf);
            RunUntil(() => gen._传送区域_筋斗云_Boss.gameObject.activeSelf, 4);
            // The level object stays off for the rest of this visit; it only shows on a later
            // entry with the boss saved as beaten.
            Assert.False(part.activeSelf);
            NoExceptions();

            Restart();
            Enter(502, Enum_Enemy.火焰山土地);
            Assert.True(Map.transform.Find("火焰山土地").gameObject.activeSelf);
        }

        [Fact]
        public void 急如火_and_快如风_in_501_unlock_the_exits_and_drop_portal_and_chest_only_when_both_are_dead()
        {
            Enter(501);
            Assert.Equal((int)Enum_对话.快如风急如火前置, Talk());
            var 灵珠 = Boss<EnemyAI_灵珠>();
            var 魔丸 = Boss<EnemyAI_魔丸>();
            var gen = Map.GetComponentInChildren<C_Boss生成器_多Boss>();
            // Each of the two bosses has its own HP bar.
            Assert.Equal(2, Object.FindObjectsOfType<ItemUI_BossHP>().Length);

            // The banner names 灵珠 急如火, and the save records it under Enum_Enemy.急如火.
            Kill(灵珠, 灵珠.transform.position.x - 3, "急如火");
            Talk();
            Assert.True(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.急如火));
            // Even 3 s after one death, no exit is unlocked and neither the chest nor the portal
            // shows.
            Run(3f);
            Assert.All(Map._List_传送区域, d => Assert.False(d._已上锁_解锁));
            Assert.False(gen._C_宝箱_Boss.gameObject.activeSelf || gen._传送区域_筋斗云_Boss.gameObject.activeSelf);

            Kill(魔丸, 魔丸.transform.position.x - 3, "快如风");
            // The wait ends on the closing dialogue itself, so any other dialogue that opens first
            // does not count.
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面 && UI._Data._下一个对话ID == (int)Enum_对话.快如风急如火结束, 2);
            Talk();
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));
            Assert.True(gen._C_宝箱_Boss.gameObject.activeSelf);
            RunUntil(() => gen._传送区域_筋斗云_Boss.gameObject.activeSelf, 3);
            NoExceptions();
        }

        [Fact]
        public void 灵珠_knocked_out_of_its_charge_by_a_heavy_blow_flies_with_its_hitbox_off_and_a_later_stagger_is_a_plain_one()
        {
            Enter(501);
            Talk();
            var 灵珠 = Boss<EnemyAI_灵珠>();
            // 魔丸 is disabled so only 灵珠 acts and charges.
            Boss<EnemyAI_魔丸>().gameObject.SetActive(false);
            var 判定 = 灵珠._Data._Mono组件._C_攻击判断.gameObject;
            // The attack hitbox going active within 30 s marks the charge.
            RunUntil(() => 判定.activeSelf, 30);
            // The blow comes with 强破坏力 and knockback 10. It moves the boss to 受击, turns the hitbox
            // off and puts it on layer 0.
            灵珠.BeAttack(new AttackInfo { atk_生命 = 1, atk_强破坏力 = true, atk_击退力度 = 10, atk_Pos = P.transform.position });
            Assert.Equal(EnemyStateName_Type.受击, 灵珠._FSM.currStateName);
            Assert.False(判定.activeSelf);
            Assert.Equal(0, 灵珠.gameObject.layer);

            RunUntil(() => 灵珠._FSM.currStateName == EnemyStateName_Type.站立, 5);
            // The later blow is a plain stagger, with a very large 僵直 and no 强破坏力, so _被击飞成保龄球中
            // stays false.
            灵珠.BeAttack(new AttackInfo { atk_生命 = 1, atk_有僵直 = true, atk_僵直 = 1e6f, atk_Pos = P.transform.position });
            Assert.Equal(EnemyStateName_Type.受击, 灵珠._FSM.currStateName);
            Assert.False(灵珠._被击飞成保龄球中);
            NoExceptions();
        }
    }
}
