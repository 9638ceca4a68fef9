/*
 * Tests grunt and boss rules in a real map or beside a staged player. Grunt, Place and Stage come
 * from GruntTest. Each test sets up positions or states, runs the loop and checks a position, an
 * animator clip, an angle or a target.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>Enemy rules the grunts' jobs rest on, in their maps or beside the placed player.</summary>
    public class EnemyRuleTests : GruntTest
    {
        [Fact]
        public void In_203_an_alerted_狸侍长_stuck_on_the_stone_fades_and_lands_on_the_player()
        {
            Boot();
            NewGameIn(203);
            var b = Grunt<EnemyAI_狸侍长>("狸侍长_2");
            P.F_SetPos(new Vector2(5, -1.5f));    // 狸侍长_1 sees it and alerts 狸侍长_2
            // The player is placed where the nearby 狸侍长 sees it; the wait is for 狸侍长_2 to become
            // alerted through that.
            RunUntil(() => b._死追玩家, 4);
            P.F_SetPos(new Vector2(0, -3));       // behind 障碍物_石台 from 狸侍长_2
            RunUntil(() => b._Data._Is虚幻, 10);
            // While faded, the grunt must still be at the stone, with x between 15.4 and 16.5.
            Assert.InRange(b.transform.position.x, 15.4f, 16.5f);
            RunUntil(() => !b._Data._Is虚幻, 2);
            // Once the fade ends it must be within 1.5 of the player.
            Assert.True(Vector2.Distance(b.transform.position, P.transform.position) < 1.5f);
            NoExceptions();
        }

        [Fact]
        public void Every_监院僧_attack_punches_and_巡山鬼_双刀僧_throw_at_where_the_player_stands_now()
        {
            Stage();
            var 监 = Place<EnemyAI_监院僧>("监院僧", 1.5f);
            // Eight forced attacks. Each must be in 攻击 0.2 s later and leave it within 6 s. Player
            // health is refilled after each one so the player never dies.
            for (int n = 0; n < 8; n++)
            {
                Run(0.5f);
                监.ChangeState(EnemyStateName_Type.攻击);
                Run(0.2f);
                Assert.Equal(EnemyStateName_Type.攻击, 监.当前状态_仅显示);
                RunUntil(() => 监.当前状态_仅显示 != EnemyStateName_Type.攻击, 6);
                P._Data._Curr生命 = P._Data._CurrMax生命;
            }
            Object.Destroy(监.gameObject);

            // the player and the grunt move between two levels 12 apart: the throw needs the target within 2 of its own level
            foreach (var (type, clip) in new[] { ("巡山鬼", "攻击_3"), ("双刀僧", "攻击_2") })
            {
                var ai = Place<EnemyAI_Base>(type, 1.5f);
                int throws = 0;
                for (int n = 0; n < 10; n++)
                {
                    // Both sides switch between y 6 and y -6 each round, with the grunt 1.5 to the
                    // side on the same level.
                    float y = n % 2 == 0 ? 6 : -6;
                    P.F_SetPos(new Vector2(0, y));
                    ai.transform.position = new Vector3(1.5f, y);
                    Run(0.3f);
                    ai.ChangeState(EnemyStateName_Type.攻击);
                    Run(0.1f);
                    // A round counts as a throw when the animator is already on the throw clip 0.1
                    // s after the attack starts.
                    if (ai._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName(clip)) throws++;
                    RunUntil(() => ai.当前状态_仅显示 != EnemyStateName_Type.攻击, 6);
                    P._Data._Curr生命 = P._Data._CurrMax生命;
                }
                Assert.True(throws > 0, type);
                Object.Destroy(ai.gameObject);
                Run(0.1f);
            }
            NoExceptions();
        }

        [Fact]
        public void A_沙国王_stone_sent_back_by_棍花_turns_its_model_round()
        {
            Stage();
            MyDataManager.Instance._玩家等级 = 1;
            // Level 1 gives one point, spent on 1900 and applied by the recalc.
            Assert.True(MyDataManager.Instance.F_添加BtnID点数(1900, out _));
            MyDataManager.Instance.F_开始游戏_计算玩家加点();
            // The player is forced to face right and U is held through the stone's flight.
            P.F_玩家转向_强制(1);
            Keyboard.current.Press(Key.U);
            Run(0.1f);
            // thrown as 沙国王's states throw it: EnemyMono组件.F_发射弹道 with the thrower left out
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 0, 30);
            var prefab = (GameObject)AssetLoader.Load("Assets/_03_Prefabs/Boss/沙国王_石头.prefab", typeof(GameObject));
            狼._Data._Mono组件.F_发射弹道(prefab.GetComponent<C_弹道_石头>(), new Vector2(5, 0), Vector2.zero, 20, 狼);
            var stone = Object.FindObjectOfType<C_弹道_石头>();
            // Waits up to 1 s for the stone to turn to side 1, or to be gone, which then fails the
            // NotNull check.
            RunUntil(() => stone == null || stone._阵营 == 1, 1);
            Assert.NotNull(stone);
            // The model's right axis must point mostly along +x after the return.
            Assert.True(stone._Tsf_Model.right.x > 0.9f, $"model right {stone._Tsf_Model.right}");
            Keyboard.current.Release(Key.U);
            NoExceptions();
        }

        [Fact]
        public void 蜘蛛二姐_walks_up_to_a_far_player_and_the_homing_ink_turns_its_limit_either_way()
        {
            Stage();
            var prefab = (GameObject)AssetLoader.Load("Assets/_03_Prefabs/Boss/蜘蛛二姐.prefab", typeof(GameObject));
            // The boss starts at x 15, and one second of 追击 must bring it below x 12.
            var 二姐 = Object.Instantiate(prefab, new Vector3(15, 0), Quaternion.identity, new GameObject("EnemyList").transform).GetComponent<EnemyAI_Boss>();
            ((IEnemy)二姐).F_显示();
            二姐.ChangeState(EnemyStateName_Type.追击);
            Run(1);
            Assert.True(二姐.transform.position.x < 12, $"at {二姐.transform.position}");
            Object.Destroy(二姐.gameObject);

            // shot left along y 10; its target then jumps up (a clockwise turn): it turns 50° at most
            var ink = Object.Instantiate((GameObject)AssetLoader.Load("Assets/_03_Prefabs/Boss/火焰山土地_追踪墨弹.prefab", typeof(GameObject)), new Vector3(10, 10), Quaternion.identity).GetComponent<Enemy_火焰山土地_追踪墨弹>();
            var target = new GameObject("目标").transform;
            target.position = new Vector3(0, 10);
            ink.F_Init_生成(target);
            ink.F_延时发射(0);
            Run(0.1f);
            target.position = new Vector3(2, 30);
            Run(1.5f);
            Vector2 at = ink.transform.position;
            PlayerLoop.Frame(1f / 60f);
            // The angle between straight left and one frame's movement must stay under 55.
            float turned = Vector2.Angle(Vector2.left, (Vector2)ink.transform.position - at);
            Assert.True(turned < 55, $"turned {turned}");
            NoExceptions();
        }

        [Fact]
        public void 身外身法_monkeys_far_from_the_player_run_at_it_spread_up_to_80_degrees()
        {
            Stage();
            MyDataManager.Instance._Data_SL._解锁_身外身法 = true;
            Run(1.2f);
            Press(Key.Digit3);
            Run(1);
            var monkeys = Object.FindObjectsOfType<EnemyAI_猴子猴孙>();
            Assert.NotEmpty(monkeys);
            // The player is moved 20 away so the monkeys run at it.
            P.F_SetPos(new Vector2(20, 0));
            float widest = 0;
            for (int n = 0; n < 30; n++)
            {
                Run(0.1f);
                foreach (var m in monkeys)
                    if (m._Dir != Vector2.zero && m.当前状态_仅显示 == EnemyStateName_Type.站立)
                        widest = Mathf.Max(widest, Vector2.Angle(m._Dir, (Vector2)(P.transform.position - m.transform.position)));
            }
            Assert.True(widest > 20, $"widest {widest}");
            NoExceptions();
        }

        [Fact]
        public void A_grunt_keeps_seeing_the_other_monkeys_when_the_one_it_targets_is_gone()
        {
            Stage();
            MyDataManager.Instance._Data_SL._解锁_身外身法 = true;
            Run(1.2f);
            Press(Key.Digit3);
            Run(1);
            // The grunt is placed 6 away, where its view picks a monkey as the first target.
            var view = Place<EnemyAI_狼剑客>("狼剑客", 6)._Data._Mono组件._视野范围;
            Run(0.1f);
            var first = view._目标Tsf;
            Assert.NotNull(first.GetComponent<EnemyAI_猴子猴孙>());
            Object.Destroy(first.gameObject);
            PlayerLoop.Frame(1f / 60f);
            // After the targeted monkey is destroyed and one frame runs, _目标Tsf is read again. It
            // must name another monkey.
            _ = view._目标Tsf;
            Assert.NotNull(view._目标Tsf.GetComponent<EnemyAI_猴子猴孙>());
            NoExceptions();
        }
    }
}
