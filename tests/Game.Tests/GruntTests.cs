/*
 * Tests grunt enemies in two ways. Some are placed as prefabs beside a player on a flat floor
 * (Stage, then Place); others are met in their real maps after a new game started from the menu
 * (Boot, NewGameIn, then Go between maps). Both paths reseed Random with 1 once play begins, so
 * enemy choices repeat from run to run. Tests step frames of 1/60 s, read enemy state through
 * 当前状态_仅显示 and saved progress through MyDataManager, and deal damage either directly with BeAttack
 * and Hit or through the player's J swing.
 */
using System.Collections.Generic;
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>Grunts beside the placed player (as EnemyTests places them) or in their maps through a new game.</summary>
    public abstract class GruntTest : GameTest
    {

        /// <summary>Boots, puts the player at the origin on a ground, ready to play.</summary>
        protected void Stage()
        {
            PlayerOnFloor();
            // Reseeded after the boot, so the enemies' random choices do not depend on how many
            // numbers the boot used.
            Random.InitState(1);
        }

        /// <summary>The enemy prefab shown at (x, y) as MapController shows a map's EnemyList.</summary>
        protected static T Place<T>(string enemy, float x, float y = 0) where T : EnemyAI_Base
        {
            var prefab = (GameObject)AssetLoader.Load($"Assets/_03_Prefabs/Enemy/{enemy}.prefab", typeof(GameObject));
            // Same placement as in EnemyTests, plus a y so that several enemies on one stage are
            // kept apart, for example at y 20 or -20.
            var ai = Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity, new GameObject("EnemyList").transform).GetComponent<T>();
            ((IEnemy)ai).F_显示();
            return ai;
        }

        /// <summary>A new game from the menu, then through a door to the map (its door 0).</summary>
        protected static void NewGameIn(int mapID)
        {
            // Clicks a UI object by name. Each Click asserts the click landed, then runs 0.1 s.
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            InPlay();
            Random.InitState(1);
            // the maps' bosses are beaten and their talks done already: grunts alone
            MyDataManager.Instance._Data_SL._List_Boss已击败.AddRange((int[])System.Enum.GetValues(typeof(Enum_Enemy)));
            MyDataManager.Instance._Data_SL._List_对话类型_ID_已完成.AddRange((int[])System.Enum.GetValues(typeof(Enum_对话)));
            MyDataManager.Instance._Data_SL._猪员外_阶段 = 4;
            // Play begins in map 101, so only other maps need a door change.
            if (mapID != 101) Go(mapID);
        }
        protected static void Go(int mapID)
        {
            // Enters the target map through door 0. The UI must first reach 切换地图 within 1 s, then
            // return to play.
            UI.F_通过传送区域切换场景(mapID, 0);
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.切换地图, 1);
            InPlay();
            Assert.Equal(mapID, Map._MapID);
        }
        /// <summary>
        /// In play means the main game UI is up and GameManager._CanPlay is set. Up to 6 s is
        /// allowed for this.
        /// </summary>
        protected static void InPlay() => RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 6);
        /// <summary>
        /// Looks up a named child under the current map's EnemyList. A missing name ends in a
        /// NullReferenceException.
        /// </summary>
        protected static T Grunt<T>(string name) => Map.transform.Find("EnemyList/" + name).GetComponent<T>();
        /// <summary>
        /// A one-frame tap: the key is pressed for one frame and released before the next.
        /// </summary>
        protected static void Press(Key k) { Keyboard.current.Press(k); PlayerLoop.Frame(1f / 60f); Keyboard.current.Release(k); }
        /// <summary>
        /// The hit comes from (fromX, 0), and the side of the enemy it falls on decides front or
        /// back for shields. Every hit carries stun 1 and knockback 5.
        /// </summary>
        protected static AttackInfo Hit(float dmg, float fromX) => new AttackInfo { atk_生命 = dmg, atk_Pos = new Vector2(fromX, 0), atk_有僵直 = true, atk_僵直 = 1, atk_击退力度 = 5 };
    }

    /// <summary>The grunt prefabs: each family's loop, shields, disguises, groups, map show/hide/reset, freeze, stuck.</summary>
    public class GruntTests : GruntTest
    {

        /// <summary>
        /// One prefab per family. Each is placed 6 right of the player and must attack it, then die
        /// to J swings.
        /// </summary>
        [Theory]
        [InlineData("牛力士")]   // melee
        [InlineData("鼠弩手")]   // archer
        [InlineData("雷长老")]   // caster
        [InlineData("小呱呱")]   // jumper
        public void Each_family_sees_the_player_hurts_it_and_dies_to_its_swings_for_experience(string type)
        {
            Stage();
            var ai = Place<EnemyAI_Base>(type, 6);
            var seen = new HashSet<EnemyStateName_Type>();
            ai._FSM.OnStateChange += (a, b) => seen.Add(b);
            float hp = P._Data._Curr生命;
            // Allows up to 20 s for the first damage to the player, after which 攻击 must have been
            // among the states seen.
            RunUntil(() => P._Data._Curr生命 < hp, 20);
            Assert.Contains(EnemyStateName_Type.攻击, seen);

            float exp = MyDataManager.Instance._Data_SL._Player经验;
            for (float t = 0; t < 25 && !ai._Data._Is死亡; t += 1f / 60f)
            {
                // Before each swing, the player is moved 1.2 left of the enemy and turned right
                // (1), so the swing reaches it wherever it has moved. This happens only in 正常移动,
                // so a swing in progress is not interrupted.
                if (P._FSM.currStateName == Player_StateName_Type.正常移动)
                {
                    P.F_SetPos((Vector2)ai.transform.position - new Vector2(1.2f, 0));
                    P.F_玩家转向_强制(1);
                    Press(Key.J);
                }
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.Equal(EnemyStateName_Type.死亡, ai.当前状态_仅显示);
            Assert.Equal(exp + ai._Data._击杀经验值, MyDataManager.Instance._Data_SL._Player经验);
            RunUntil(() => !ai.gameObject.activeSelf, 5);
            NoExceptions();
        }

        [Fact]
        public void Shields_take_hits_from_the_front_until_broken_and_天将_is_weak_then_gets_its_shield_back()
        {
            Stage();
            // The player is moved far off to -40 so the grunts do not react while they are hit
            // directly.
            P.F_SetPos(new Vector2(-40, 0));
            var 鼠 = Place<EnemyAI_鼠校尉>("鼠校尉", 0);
            var d = 鼠._Data_鼠校尉;
            float hp = d._Curr生命, shield = d._Curr生命_盾;
            Assert.True(shield > 0);
            鼠.BeAttack(Hit(10, 1));       // it faces right: a hit from the right lands on the shield
            // For example, with a shield of 30 the front hit leaves health unchanged and the
            // shield at 20.
            Assert.Equal((hp, shield - 10), (d._Curr生命, d._Curr生命_盾));
            鼠.BeAttack(Hit(10, -1));      // from behind: on its body
            Assert.Equal((hp - 10, shield - 10), (d._Curr生命, d._Curr生命_盾));
            // A hit of the full starting shield exceeds the shield-10 that is left. It breaks the
            // shield, puts the grunt in 受击 and sets the animator float _有盾 to 0.
            鼠.BeAttack(Hit(shield, 1));
            Assert.Equal(EnemyStateName_Type.受击, 鼠.当前状态_仅显示);
            Assert.Equal(0, d._Mono组件._Ani.GetFloat("_有盾"));

            // Placed at y 20, away from the first grunt. 天将 uses the same 鼠校尉 data type.
            var 天 = Place<EnemyAI_天将>("天将", 0, 20);
            var t = 天._Data_鼠校尉;
            天.BeAttack(Hit(t._Curr生命_盾, 1));
            // A hit equal to its full shield breaks it and sets _被破盾.
            Assert.True(天._被破盾);
            Assert.Equal(EnemyStateName_Type.受击, 天.当前状态_仅显示);
            Assert.True(t._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("虚弱"));
            // The weakness lasts about _Max僵直数值 seconds. At 0.5 s before that it is still in 受击;
            // at 0.5 s after, it has left 受击 with the shield refilled to _护盾血量Max.
            Run(t._Max僵直数值 - 0.5f);
            Assert.Equal(EnemyStateName_Type.受击, 天.当前状态_仅显示);
            Run(1);
            Assert.NotEqual(EnemyStateName_Type.受击, 天.当前状态_仅显示);
            Assert.Equal(t._护盾血量Max, t._Curr生命_盾);
            NoExceptions();
        }

        [Fact]
        public void Disguised_grunts_keep_still_until_the_player_comes_near_then_strike()
        {
            Stage();
            // 石双双 and 阴兵焦尸: disguised until the player is in sight (8)
            foreach (var (type, x) in new[] { ("石双双", 10f), ("阴兵焦尸", 10f) })
            {
                P.F_SetPos(Vector2.zero);
                var ai = Place<EnemyAI_Base>(type, x);
                // At x 10 it is outside the sight of 8, so after 2 s it must still be standing in
                // its 伪装 pose.
                Run(2);
                Assert.Equal(EnemyStateName_Type.站立, ai.当前状态_仅显示);
                Assert.True(ai._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("伪装"), type);
                // Moving to x-5 puts the player 5 away, inside the sight. This must start 解除伪装
                // within 1 s, followed by a chase or an attack.
                P.F_SetPos(new Vector2(x - 5, 0));
                RunUntil(() => ai._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("解除伪装"), 1);
                RunUntil(() => ai.当前状态_仅显示 is EnemyStateName_Type.追击 or EnemyStateName_Type.攻击, 3);
                // Destroyed before the next type, so only one disguised grunt is in the scene at a
                // time.
                Object.Destroy(ai.gameObject);
                Run(0.1f);
            }
            // 石双双 at half HP sprays its bolts once
            P.F_SetPos(new Vector2(-40, 0));
            var 石 = Place<EnemyAI_石双双>("石双双", 0, 20);
            // A hit of half its MaxHP from behind (-1) takes it to half health. That sends it into
            // 攻击 at once, with no frames run.
            石.BeAttack(Hit(石._Data._MaxHP / 2, -1));
            Assert.Equal(EnemyStateName_Type.攻击, 石.当前状态_仅显示);
            // The bolts are C_弹道_弓箭 objects, so finding any of them within 2 s shows the spray has
            // started.
            RunUntil(() => Object.FindObjectsOfType<C_弹道_弓箭>().Length > 0, 2);

            // 雪僵尸: a still pose until the player is within its attack range (3)
            P.F_SetPos(Vector2.zero);
            var 雪 = Place<EnemyAI_雪僵尸>("雪僵尸", 5);
            Run(2);
            Assert.Equal(EnemyStateName_Type.站立, 雪.当前状态_仅显示);
            // While standing, the still sprite is opaque and the model sprite invisible (alpha 1
            // and 0).
            Assert.Equal((1f, 0f), (雪._SR_静止.color.a, 雪._Data._Mono组件._SR_Model.color.a));
            // At x 3 the player is 2 away, inside the range of 3. Once attacking, the model shows
            // again at alpha 1.
            P.F_SetPos(new Vector2(3, 0));
            RunUntil(() => 雪.当前状态_仅显示 == EnemyStateName_Type.攻击, 1);
            Assert.Equal(1f, 雪._Data._Mono组件._SR_Model.color.a);

            // 蜢虫精: a cocoon that a hit breaks into its 破茧 attack
            var 蜢 = Place<EnemyAI_蜢虫精>("蜢虫精", 0, -20);
            // Placed at y -20, away from the others. A fresh one sits in its cocoon, and a 1-point
            // hit ends it at once with the two-hit 破茧 attack.
            Assert.True(蜢._茧状态);
            蜢.BeAttack(Hit(1, -1));
            Assert.False(蜢._茧状态);
            Assert.Equal(EnemyStateName_Type.攻击, 蜢.当前状态_仅显示);
            Assert.True(蜢._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("攻击_破茧二连"));
            NoExceptions();
        }

        [Fact]
        public void In_their_maps_狸侍长_alert_each_other_and_御剑道士_dance_together()
        {
            Boot();
            NewGameIn(203);
            var (a, b) = (Grunt<EnemyAI_狸侍长>("狸侍长_1"), Grunt<EnemyAI_狸侍长>("狸侍长_2"));
            P.F_SetPos(new Vector2(5, -1.5f));    // in 狸侍长_1's sight only
            // b is checked right after a is alerted, with no frames run between, so both flags are
            // set on the same frame.
            RunUntil(() => a._死追玩家, 4);
            Assert.True(b._死追玩家);
            RunUntil(() => b.当前状态_仅显示 == EnemyStateName_Type.追击, 4);   // off its patrol, after the player it never saw
            // b still sees no enemy, so its chase can only come from a's alert.
            Assert.False(b._Data._视野范围有敌人);

            Go(404);
            var dancers = new[] { Grunt<EnemyAI_御剑道士>("御剑道士_1"), Grunt<EnemyAI_御剑道士>("御剑道士_2") };
            // the controller starts the dance of each one back at its post, at the same frame
            bool together = false;
            // Passes once, on some frame within 20 s, both dancers are in 飞升 at the same time.
            for (float t = 0; t < 20 && !together; t += 1f / 60f)
            {
                PlayerLoop.Frame(1f / 60f);
                together = dancers.All(d => d.当前状态_仅显示 == EnemyStateName_Type.飞升);
            }
            Assert.True(together);
            NoExceptions();
        }

        [Fact]
        public void A_map_change_hides_and_resets_grunts_the_dead_stay_dead_until_the_shrine_and_the_drop_is_picked_up()
        {
            Boot();
            NewGameIn(102);
            var 狼 = Grunt<EnemyAI_狼剑客>("狼剑客_1");
            var 弓 = Grunt<EnemyAI_狼弓手>("狼弓手_1");
            var 呱 = Grunt<EnemyAI_小呱呱>("小呱呱_1");
            // The drop 精魄_1006 is a child of the map and stays hidden until its grunt dies.
            var 精魄 = Map.transform.Find("精魄_1006").gameObject;
            Assert.False(精魄.activeSelf);
            P.F_SetPos(new Vector2(-25, -1.5f));
            // 1000 damage kills 狼 and 呱 at once. 弓 takes only 5, so it is alive but hurt, which
            // lets the reset on a map change be checked.
            狼.BeAttack(Hit(1000, 0));
            呱.BeAttack(Hit(1000, 0));
            弓.BeAttack(Hit(5, 0));
            RunUntil(() => !狼.gameObject.activeSelf && !呱.gameObject.activeSelf, 5);
            Assert.True(精魄.activeSelf);
            // The drop appears at the position saved under 1006.
            Assert.True(MyDataManager.Instance.F_TryGet空降宝箱位置(1006, out var dropAt));
            Assert.Equal(dropAt, (Vector2)精魄.transform.position);

            // Standing on the drop and tapping E picks it up, which unlocks 1006.
            P.F_SetPos(精魄.transform.position);
            Run(0.2f);
            Press(Key.E);
            Run(0.2f);
            Assert.True(MyDataManager.Instance.F_判断精魄是否已经解锁(1006));

            // Leaving the map hides its grunts. Coming back shows the living archer at full
            // health, while the dead swordsman and the picked-up drop stay hidden.
            Go(101);
            Assert.False(弓.gameObject.activeInHierarchy);
            Go(102);
            Assert.True(弓.gameObject.activeSelf);
            Assert.Equal(弓._Data._MaxHP, 弓._Data._Curr生命);
            Assert.False(狼.gameObject.activeSelf);
            Assert.False(精魄.activeSelf);

            // E at (0, -1.5) in 102 starts the shrine. Once play resumes, 狼 must be back at full
            // health.
            P.F_SetPos(new Vector2(0, -1.5f));
            Run(0.2f);
            Press(Key.E);
            InPlay();
            Assert.True(狼.gameObject.activeSelf);
            Assert.Equal(狼._Data._MaxHP, 狼._Data._Curr生命);
            Assert.False(呱.gameObject.activeSelf);   // a grunt whose drop was saved stays gone
            NoExceptions();
        }

        [Fact]
        public void 定身术_freezes_a_grunt_and_one_stuck_behind_a_wall_fades_back_to_its_start()
        {
            Stage();
            MyDataManager.Instance._Data_SL._解锁_定身术 = true;
            Run(1.2f);
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 5);
            RunUntil(() => 狼.当前状态_仅显示 == EnemyStateName_Type.追击, 4);
            // Digit1 casts 定身术 on the chasing grunt. The freeze must begin within 1 s.
            Press(Key.Digit1);
            RunUntil(() => 狼._Is被定, 1);
            var m = 狼._Data._Mono组件;
            Vector2 at = 狼.transform.position;
            // While frozen, the animator speed is 0, the effect shows, every attack collider
            // (inactive children included) is disabled, and the grunt does not move for 1 s.
            Assert.Equal(0, m._Ani.speed);
            Assert.True(m._GO_定身术特效.activeSelf);
            Assert.All(m._C_攻击判断.GetComponentsInChildren<Collider2D>(true), c => Assert.False(c.enabled));
            Run(1);
            Assert.Equal(at, (Vector2)狼.transform.position);
            // The freeze ends within 10 s, and the animator speed returns to 1.
            RunUntil(() => !狼._Is被定, 10);
            Assert.Equal(1, m._Ani.speed);
            Object.Destroy(狼.gameObject);

            // a wall between it and the player, who stands beyond it in a widened sight
            var wall = new GameObject("墙") { layer = 11 };
            wall.transform.position = new Vector3(0, 0);
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 30);
            P.F_SetPos(new Vector2(-9, 0));
            var 卡 = Place<EnemyAI_狼剑客>("狼剑客", 7);
            // The sight radius is widened to 18, so the player at -9, 16 away from the grunt at 7,
            // falls within it beyond the wall.
            卡._Data._Mono组件._视野范围.GetComponent<CircleCollider2D>().radius = 18;
            bool faded = false;
            // Records whether _Is虚幻 is ever true within 15 s. It must then clear within 2 s, with
            // the grunt back exactly at its start (7, 0).
            for (float t = 0; t < 15 && !faded; t += 1f / 60f) { faded = 卡._Data._Is虚幻; PlayerLoop.Frame(1f / 60f); }
            Assert.True(faded);
            RunUntil(() => !卡._Data._Is虚幻, 2);
            Assert.Equal(new Vector2(7, 0), (Vector2)卡.transform.position);
            NoExceptions();
        }

        [Fact]
        public void 青蝠_takes_no_hit_while_high_and_dives_from_high_then_flies_low()
        {
            Stage();
            var bat = Place<EnemyAI_青蝠>("青蝠", 4);
            float hp = bat._Data._Curr生命;
            // Forced high, a hit does nothing; forced low, the same 10 damage lands.
            bat.F_强制改变飞行状态(true);
            bat.BeAttack(Hit(10, 0));
            Assert.Equal(hp, bat._Data._Curr生命);
            bat.F_强制改变飞行状态(false);
            bat.BeAttack(Hit(10, 0));
            Assert.Equal(hp - 10, bat._Data._Curr生命);

            // kept high until it strikes: the dive (攻击_2) hurts the player and leaves it low
            float php = P._Data._Curr生命;
            // Until it attacks, it is forced high again on every frame, so the attack starts from
            // high and must be the 攻击_2 dive.
            RunUntil(() => { if (bat.当前状态_仅显示 != EnemyStateName_Type.攻击) bat.F_强制改变飞行状态(true); return bat.当前状态_仅显示 == EnemyStateName_Type.攻击; }, 15);
            Assert.True(bat._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("攻击_2"));
            // Within 1.1 s the dive hurts the player, and within the next 1.1 s the bat is no
            // longer high.
            RunUntil(() => P._Data._Curr生命 < php, 1.1f);
            RunUntil(() => !bat._飞_高, 1.1f);
            NoExceptions();
        }

        [Fact]
        public void 宝箱蟹_in_201_is_a_chest_until_交互_wakes_it_and_once_beaten_stays_gone()
        {
            Boot();
            NewGameIn(201);
            var crab = Grunt<EnemyAI_宝箱蟹>("宝箱蟹_1");
            // A hit from -23 while it is a chest leaves its health full.
            crab.BeAttack(Hit(10, -23));
            Assert.Equal(crab._Data._MaxHP, crab._Data._Curr生命);
            // 1.2 to its left the interaction prompt shows. E wakes it into 攻击, and within 2 s it
            // must settle into 散步.
            P.F_SetPos((Vector2)crab.transform.position - new Vector2(1.2f, 0));
            Run(0.2f);
            Assert.True(crab._ItemUI_交互键._可见性);
            Press(Key.E);
            Assert.Equal(EnemyStateName_Type.攻击, crab.当前状态_仅显示);
            RunUntil(() => crab.当前状态_仅显示 == EnemyStateName_Type.散步, 2);
            // Killed with 1000 damage, after which chest 20111 is saved as opened.
            crab.BeAttack(Hit(1000, -30));
            RunUntil(() => !crab.gameObject.activeSelf, 5);
            Assert.True(MyDataManager.Instance.F_判断宝箱已开启_新(20111));

            // Both the trip to 202 and back and the shrine leave the crab hidden.
            Go(202);
            Go(201);
            Assert.False(crab.gameObject.activeSelf);
            P.F_SetPos(new Vector2(0, -1.5f));    // the shrine brings the grunts back, not the crab
            Run(0.2f);
            Press(Key.E);
            InPlay();
            Assert.False(crab.gameObject.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void 青蝠_in_302_wanders_to_points_in_its_活动范围()
        {
            Boot();
            NewGameIn(302);
            var bat = Grunt<EnemyAI_青蝠>("青蝠_1");
            // The area is a map child named after the bat, and it must be the very component the
            // bat uses.
            var area = Map.transform.Find("青蝠_1_活动范围");
            Assert.Same(area.GetComponent<C_活动范围>(), bat._Data._Mono组件._C_活动范围);
            // An 8 by 4 box centred on the area's position, that is ±4 in x and ±2 in y.
            var box = new Rect(area.position.x - 4, area.position.y - 2, 8, 4);
            var points = new HashSet<Vector2>();
            // For 12 s, every move target picked while wandering is collected. At least 5 distinct
            // targets are required, and all must lie within the box.
            for (float t = 0; t < 12; t += 1f / 60f)
            {
                if (bat.当前状态_仅显示 == EnemyStateName_Type.散步) points.Add(bat._Data._Mono组件._Tsf_移动目标.position);
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.True(points.Count >= 5);
            Assert.All(points, p => Assert.True(box.Contains(p), $"{p}"));
            // without an area the points keep within 1 of its start in y
            Assert.Contains(points, p => Mathf.Abs(p.y - bat._Data._StartPos.y) > 1);
            NoExceptions();
        }
    }
}
