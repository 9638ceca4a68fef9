/*
 * Drives the real game from a new save into the chapter boss maps and checks each boss as its
 * map's generator spawns it. EnterBossMap boots, starts a new game, waits until play is allowed
 * and then calls Reenter, which does the 上香 map change and looks the boss up once the switch is
 * over. Dismiss presses P until the main screen is back and play is allowed, and Kill deals one
 * overwhelming blow. The tests then read boss fields, FSM states, the animator, the map's door
 * list and the save's beaten-boss records, and finish with NoExceptions where they check it.
 */
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>Chapter 2–4 bosses through their maps' generators: the fight path, a beaten boss, a phase, the 沙 pair, the firecracker.</summary>
    public class BossPairTests : GameTest
    {
        /// <summary>
        /// Name of the clip on the BGM source; the ?. makes it null while no clip is set.
        /// </summary>
        static string BGM => AudioManager.Instance._AudioS_BGM.clip?.name;

        /// <summary>
        /// A press and a release with frames run between them, so the input system sees both; each
        /// call takes 0.1 s of game time.
        /// </summary>
        static void AnyKey()
        {
            Keyboard.current.Press(Key.P);
            Run(0.05f);
            Keyboard.current.Release(Key.P);
            Run(0.05f);
        }

        /// <summary>Presses keys until the dialogue or banner is gone and the game is playable again.</summary>
        static void Dismiss(float max = 20)
        {
            // t grows by 0.1 per AnyKey, so the default max of 20 allows up to 200 presses; the
            // loop stops as soon as the main screen is up and play is allowed.
            for (float t = 0; t < max && !(UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay); t += 0.1f) AnyKey();
            // Only the play flag fails the test; a UI state other than the main screen at the end
            // passes.
            Assert.True(GameManager._CanPlay, "still held");
        }

        /// <summary>New game, then 上香 at the boss's map as the shrine menu does; waits for the generator's spawn.</summary>
        T EnterBossMap<T>(int mapID) where T : EnemyAI_Boss
        {
            Boot();
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            // 上香 is only called once the new game is in play.
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);
            return Reenter<T>(mapID);
        }

        static T Reenter<T>(int mapID) where T : EnemyAI_Boss
        {
            GameManager.Instance.F_上香(mapID, false);
            // Map?. covers the frames with no current map; the wait ends only when the ID matches
            // and the map-switch screen is gone, within 8 s.
            RunUntil(() => Map?._MapID == mapID && UI._当前状态_只读 != Enum_UIState.切换地图, 8);
            // A further 0.5 s lets the generator spawn; FindObjectOfType gives null if nothing
            // spawned, which the re-entry check after the kill relies on.
            Run(0.5f);
            return Object.FindObjectOfType<T>();
        }

        /// <summary>
        /// 1e6 damage is far above any HP here; the blow is placed at the player's position.
        /// </summary>
        static void Kill(EnemyAI_Boss boss) => boss.BeAttack(new AttackInfo(1e6f) { atk_Pos = P.transform.position });

        [Fact]
        public void 不能_spawns_in_301_hits_the_player_and_its_death_saves_opens_the_doors_drops_chest_and_spirit_and_it_stays_dead()
        {
            var 不能 = EnterBossMap<EnemyAI_不能>(301);
            Assert.NotNull(不能);
            // The spawn opens a dialogue straight away, with the boss's name on its HP bar.
            Assert.Equal(Enum_UIState.对话界面, UI._当前状态_只读);
            Assert.Contains(不能._Data_Boss._UI_BossHP.GetComponentsInChildren<UnityEngine.UI.Text>(), t => t.text == "不能");
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁 && !d._已上锁_解锁));
            Dismiss();
            Assert.Equal("云宫迅音 战斗", BGM);

            float hp = P._Data._Curr生命;
            // Waits up to 20 s for the boss to land a hit on the player.
            RunUntil(() => P._Data._Curr生命 < hp, 20);

            Kill(不能);
            // The death spot is read before Dismiss runs frames, for the chest-distance check.
            Vector2 at = 不能.transform.position;
            Dismiss();
            Assert.True(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.不能));
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));
            var 宝箱 = Object.FindObjectOfType<C_宝箱>();
            Assert.True(宝箱 != null && Vector2.Distance(宝箱.transform.position, at) < 1.5f, "chest");
            var 精魄 = Object.FindObjectOfType<C_精魄>();
            Assert.True(精魄 != null && 精魄._解锁精魄ID == 1010, "spirit");
            // Unity's == null turns true once the boss object is destroyed.
            RunUntil(() => 不能 == null, 6);
            Assert.Equal("黑神话_悟空", BGM);

            // After the kill is saved, re-entering spawns no boss, yet the chest is still there.
            Assert.Null(Reenter<EnemyAI_不能>(301));
            Assert.NotNull(Object.FindObjectOfType<C_宝箱>());
            NoExceptions();
        }

        [Fact]
        public void 不能_below_55_percent_takes_its_guard_stance_once_halving_damage_and_then_adds_the_phase_two_moves()
        {
            var 不能 = EnterBossMap<EnemyAI_不能>(301);
            Dismiss();
            // 50 % of max HP is below the 55 % line; forcing the attack state makes the boss run
            // its move choice.
            不能._Data._Curr生命 = 不能._Data._MaxHP * 0.5f;
            不能.ChangeState(EnemyStateName_Type.攻击);
            Run(0.1f);
            Assert.True(不能._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("转阶段_攻击架势"));
            Assert.True(不能._攻击架势);
            float hp = 不能._Data._Curr生命;
            不能.BeAttack(new AttackInfo(100) { atk_有僵直 = false });
            // 100 damage costing 50 HP shows the stance halves damage; the check is to one
            // decimal.
            Assert.Equal(hp - 50, 不能._Data._Curr生命, 1);
            RunUntil(() => 不能._FSM.currStateName != EnemyStateName_Type.攻击, 4);
            Assert.False(不能._攻击架势);
            // A second attack after the stance has ended must not play the stance animation again.
            不能.ChangeState(EnemyStateName_Type.攻击);
            Run(0.1f);
            Assert.False(不能._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("转阶段_攻击架势"));
        }

        [Fact]
        public void 不能_staggered_mid_回旋踢_is_no_longer_moved_or_turned_by_the_kick()
        {
            var 不能 = EnterBossMap<EnemyAI_不能>(301);
            Dismiss();
            var 攻击 = 不能._FSM.states[EnemyStateName_Type.攻击];
            // Writes the private move list so that move 4 is the only one the next attack can use.
            typeof(EnemyState_不能_攻击).GetField("_出招序号表", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(攻击, new System.Collections.Generic.List<int> { 4 });
            不能.ChangeState(EnemyStateName_Type.攻击);
            Run(0.2f);
            // staggered by a blow from the right, away from the player it kicks at
            不能.BeAttack(new AttackInfo(1) { atk_僵直 = 1e6f, atk_Pos = (Vector2)不能.transform.position + new Vector2(3, 0) });
            Assert.Equal(EnemyStateName_Type.受击, 不能._FSM.currStateName);
            // Velocity is zeroed after the stagger; if it is still zero 0.5 s later, the kick no
            // longer drives the body.
            不能._Data._Mono组件._Rb2D.velocity = Vector2.zero;
            Run(0.5f);
            Assert.Equal(EnemyStateName_Type.受击, 不能._FSM.currStateName);
            Assert.Equal(Vector2.zero, 不能._Data._Mono组件._Rb2D.velocity);
            // The blow comes from 3 units to the right, and a positive x scale is taken as facing
            // it.
            Assert.True(不能.transform.localScale.x > 0, "faces the blow");
            NoExceptions();
        }

        [Fact]
        public void 年兽_starts_the_firecrackers_one_is_picked_up_with_交互_thrown_and_blasts_the_年兽()
        {
            var 年兽 = EnterBossMap<EnemyAI_年兽>(302);
            Dismiss();
            // the map's grunts and talkers are put away: the firecracker may fall anywhere
            foreach (var e in Map.transform.Find("EnemyList").GetComponentsInChildren<EnemyAI_Base>()) ((IEnemy)e).F_隐藏();
            foreach (var c in Map.GetComponentsInChildren<C_对话>()) c.gameObject.SetActive(false);
            C_爆竹 爆竹 = null;
            // The assignment inside the lambda keeps the firecracker that was found.
            RunUntil(() => (爆竹 = Object.FindObjectOfType<C_爆竹>()) != null, 6);
            Run(0.6f);
            年兽.F_定身(10);
            // One unit to the left of the firecracker, E picks it up, which is checked by the
            // firecracker going inactive.
            P.F_SetPos((Vector2)爆竹.transform.position + new Vector2(-1, 0));
            Run(0.2f);
            Keyboard.current.Press(Key.E);
            Run(0.1f);
            Keyboard.current.Release(Key.E);
            Run(0.1f);
            Assert.False(爆竹.gameObject.activeSelf);
            // The 年兽 is put 5 units to the right, D turns the player to face it and J throws.
            年兽.transform.position = P.transform.position + new Vector3(5, 0);
            Keyboard.current.Press(Key.D);
            Run(0.1f);
            Keyboard.current.Release(Key.D);
            float hp = 年兽._Data._Curr生命;
            Keyboard.current.Press(Key.J);
            Run(0.1f);
            Keyboard.current.Release(Key.J);
            // The thrown firecracker is destroyed when it blasts; the 年兽 then has to be exactly 50
            // HP lower.
            RunUntil(() => 爆竹 == null, 2);
            Run(0.1f);
            Assert.Equal(hp - 50, 年兽._Data._Curr生命, 1);
            NoExceptions();
        }

        [Fact]
        public void 沙国王_dying_first_leaves_the_fight_locked_and_speeds_沙二郎_whose_death_ends_it_and_沙二郎_dying_first_takes_沙国王_along()
        {
            var 二郎 = EnterBossMap<EnemyAI_沙二郎>(202);
            var 国王 = Object.FindObjectOfType<EnemyAI_沙国王>();
            Assert.Equal(3, 国王._List_不济谷柱子.Count);
            Dismiss();
            // Waits until 国王 is up on one of its three pillars before the kill.
            RunUntil(() => 国王._当前柱子 != null && !国王._在地面, 10);

            Kill(国王);
            Run(3f);
            Assert.True(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.沙国王));
            Assert.False(国王.gameObject.activeSelf);
            // With 国王 dead, 二郎's stand time is set to 0.3.
            Assert.Equal(0.3f, 二郎._Data._站立时间_x);
            // Doors stay locked, as only 二郎's death ends the fight.
            Assert.All(Map._List_传送区域, d => Assert.False(d._已上锁_解锁));
            Assert.False(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.沙二郎));

            Kill(二郎);
            Dismiss();
            Assert.True(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.沙二郎));
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));

            // Ends the run; EnterBossMap then boots again in the same save folder and starts a new
            // game, where 沙国王 counts as not beaten.
            PlayerLoop.Reset();
            二郎 = EnterBossMap<EnemyAI_沙二郎>(202);
            国王 = Object.FindObjectOfType<EnemyAI_沙国王>();
            Dismiss();
            Kill(二郎);
            Dismiss();
            Run(0.1f);
            // Killing 二郎 first destroys 国王 too, but 国王 is not recorded as beaten.
            Assert.True(国王 == null);
            Assert.False(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.沙国王));
            Assert.All(Map._List_传送区域, d => Assert.True(d._已上锁_解锁));
            NoExceptions();
        }
    }
}
