/*
 * Runs the chapter-1 boss maps through the menu's continue path. Enter seeds Random, runs an
 * optional setup step on the save, sets the map and clicks Btn_开始游戏. The tests then check the
 * spawned boss, the locked exits, the BGM, the win banner, the saved chest position and later
 * visits. The phase tests force HP cuts through BeAttack and read the FSM state and the boss
 * flags.
 */
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The chapter-1 bosses in their maps: the generator under 上香点 spawns the real prefab, the fight, the
    /// victory and its rewards, a beaten boss staying away, and a phase change.</summary>
    public class BossTests : GameTest
    {
        /// <summary>
        /// Short name for the MyDataManager singleton, which these tests read and write.
        /// </summary>
        static MyDataManager Data => MyDataManager.Instance;

        /// <summary>Boots, lets the save continue at the map (as a save 上香 there does) and waits until it is up.</summary>
        void Enter(int mapID, System.Action before = null)
        {
            Boot();
            // The fixed seed makes Unity's random draws repeat on every run, so spawn and attack
            // choices stay the same from run to run.
            Random.InitState(15);
            // The setup step runs before the map is chosen and loaded, so a boss it marks as
            // beaten is already beaten when the map starts.
            before?.Invoke();
            Data._Data_SL._上香地图ID = mapID;
            Click("Btn_开始游戏");
            // Waits until the UI is past both 切换地图 and 默认主页; the map ID is then asserted rather
            // than awaited.
            RunUntil(() => UI._当前状态_只读 != Enum_UIState.切换地图 && UI._当前状态_只读 != Enum_UIState.默认主页, 5);
            Assert.Equal(mapID, Map._MapID);
            Run(0.5f);
        }

        /// <summary>
        /// Only the damage and the source position are set. Other AttackInfo fields keep their
        /// defaults, so no stagger or heavy-blow flag is sent.
        /// </summary>
        static void Hit(EnemyAI_Boss boss, float hp) => boss.BeAttack(new AttackInfo { atk_生命 = hp, atk_Pos = P.transform.position });

        [Fact]
        public void 广智_spawns_in_map_105_hits_the_player_and_his_death_pays_out_and_opens_the_map()
        {
            Enter(105);
            var boss = Object.FindObjectOfType<EnemyAI_广智>();
            var gen = Map.GetComponentInChildren<C_Boss生成器>();
            Assert.NotNull(boss);
            Assert.NotNull(boss._Data_Boss._UI_BossHP);
            Assert.Equal(Enum_UIState.对话界面, UI._当前状态_只读);
            Assert.Equal("广智小曲", AudioManager.Instance._AudioS_BGM.clip.name);
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁 && !d._已上锁_解锁));
            Assert.False(gen._传送区域_筋斗云_Boss.gameObject.activeSelf || gen._C_宝箱_Boss.gameObject.activeSelf);

            // Keys are pressed until the opening dialogue closes and GameManager._CanPlay is true.
            PressUntil(() => GameManager._CanPlay, 3);
            Assert.True(Data.F_判断对话((int)Enum_对话.广智前置对话));
            float hp = P._Data._Curr生命;
            RunUntil(() => P._Data._Curr生命 < hp, 40);

            // Damage equal to the current HP kills the boss in one blow.
            Hit(boss, boss._Data._Curr生命);
            Vector2 at = boss.transform.position;
            Run(0.5f);
            // Half a second later the banner is mostly visible, but the kill is not saved yet; it
            // is recorded only as presses go past the banner.
            Assert.True(UI._Data._UI_InGame._UI_InGame_得胜._CG.alpha > 0.5f);
            Assert.False(Data.F_判断Boss是否已经击败((int)Enum_Enemy.广智));
            PressUntil(() => Data.F_判断Boss是否已经击败((int)Enum_Enemy.广智), 6);
            Assert.True(Data.F_判断对话((int)Enum_对话.击败广智对话));
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));
            Assert.True(gen._C_宝箱_Boss.gameObject.activeSelf);
            // The chest position saved under 20101 must be within 3 of the death spot. The message
            // prints both points when it fails.
            Assert.True(Data.F_TryGet空降宝箱位置(20101, out var chest) && Vector2.Distance(chest, at) < 3, $"chest at {chest}, death at {at}");

            // The BGM switches back and the portal appears only after the boss object is gone.
            RunUntil(() => boss == null, 6);
            Assert.Equal("黑神话_悟空", AudioManager.Instance._AudioS_BGM.clip.name);
            RunUntil(() => gen._传送区域_筋斗云_Boss.gameObject.activeSelf, 3);
            NoExceptions();
        }

        [Fact]
        public void A_beaten_boss_stays_away_and_its_map_shows_portal_and_chest_with_open_exits()
        {
            Enter(105, () => Data.F_击败Boss((int)Enum_Enemy.广智));
            var gen = Map.GetComponentInChildren<C_Boss生成器>();
            Assert.Null(Object.FindObjectOfType<EnemyAI_Boss>());
            Assert.True(gen._传送区域_筋斗云_Boss.gameObject.activeSelf && gen._C_宝箱_Boss.gameObject.activeSelf);
            // On a map whose boss is already beaten, the exits are not locked at all, and play
            // starts with no dialogue.
            Assert.All(Map._List_传送区域, d => Assert.False(d._已上锁));
            Assert.Equal(Enum_UIState.游戏主界面, UI._当前状态_只读);
            NoExceptions();
        }

        [Fact]
        public void 金池长老_at_half_HP_ascends_untouchable_while_his_zombies_heal_him_and_comes_down_when_all_are_gone()
        {
            Enter(107);
            var boss = Object.FindObjectOfType<EnemyAI_幽魂_金池>();
            PressUntil(() => GameManager._CanPlay, 3);
            // A 60% cut leaves 40%, under half, and the boss enters 飞升 before BeAttack returns.
            Hit(boss, boss._Data._MaxHP * 0.6f);
            Assert.Equal(EnemyStateName_Type.飞升, boss._FSM.currStateName);
            float hp = boss._Data._Curr生命;
            Hit(boss, 100);
            Assert.Equal(hp, boss._Data._Curr生命);

            // The zombies' heals must raise HP above the post-cut value within 30 s.
            RunUntil(() => boss._Data._Curr生命 > hp, 30);
            int seen = 0;
            // Time runs in 1/60 steps for up to 60 s. On each step every living zombie with a
            // Rigidbody2D takes a 1-damage hit. The loop ends when the boss leaves 飞升.
            for (float t = 0; t < 60 && boss._FSM.currStateName == EnemyStateName_Type.飞升; t += 1f / 60f)
            {
                foreach (var z in Object.FindObjectsOfType<Enemy_金池_僵尸>().Where(z => !z._Is死亡 && z._Rb2D != null)) { z.BeAttack(new AttackInfo { atk_生命 = 1 }); seen++; }
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.Equal(EnemyStateName_Type.站立, boss._FSM.currStateName);
            // seen counts hits, not zombies: a zombie still alive on a later step is hit and
            // counted again.
            Assert.Equal(11, seen);
            Assert.False(boss._Data_Boss._Is飞升 || boss._GO_飞升光环.activeSelf);
            hp = boss._Data._Curr生命;
            Hit(boss, 100);
            Assert.Equal(hp - 100, boss._Data._Curr生命);
            NoExceptions();
        }

        [Fact]
        public void 大呱呱6_turns_golden_and_then_only_a_heavy_hit_gets_through_and_ends_it()
        {
            Enter(111);
            var boss = Object.FindObjectOfType<EnemyAI_大呱呱6>();
            PressUntil(() => GameManager._CanPlay, 3);
            RunUntil(() => boss._是二阶段, 60);
            float hp = boss._Data._Curr生命;
            // In the second phase an ordinary stagger blow does no damage.
            boss.BeAttack(new AttackInfo { atk_生命 = 50, atk_有僵直 = true, atk_僵直 = 10, atk_Pos = P.transform.position });
            Assert.Equal(hp, boss._Data._Curr生命);
            // The same blow with 强破坏力 does its 50 damage, ends the second phase and moves the boss
            // to 受击.
            boss.BeAttack(new AttackInfo { atk_生命 = 50, atk_有僵直 = true, atk_僵直 = 10, atk_强破坏力 = true, atk_Pos = P.transform.position });
            Assert.Equal(hp - 50, boss._Data._Curr生命);
            Assert.False(boss._是二阶段);
            Assert.Equal(EnemyStateName_Type.受击, boss._FSM.currStateName);
            NoExceptions();
        }

        [Fact]
        public void 大呱呱1_drops_its_spirit_where_it_dies_and_the_spirit_waits_there_after_a_restart()
        {
            Enter(103);
            var boss = Object.FindObjectOfType<EnemyAI_大呱呱1>();
            PressUntil(() => GameManager._CanPlay, 3);
            Hit(boss, boss._Data._Curr生命);
            PressUntil(() => Object.FindObjectOfType<C_精魄>() != null, 6);
            // The 精魄 must sit exactly at the position saved under 20104.
            Assert.True(Data.F_TryGet空降宝箱位置(20104, out var chest) && Object.FindObjectOfType<C_精魄>().transform.position == (Vector3)chest);

            Restart();
            Enter(103);
            Assert.Null(Object.FindObjectOfType<EnemyAI_大呱呱1>());
            // After the restart the boss stays away and the 精魄 is found at the position saved
            // under 1014.
            Assert.True(Data.F_TryGet空降宝箱位置(1014, out var saved) && Object.FindObjectOfType<C_精魄>().transform.position == (Vector3)saved);
            NoExceptions();
        }
    }
}
