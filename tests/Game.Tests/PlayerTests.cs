/*
 * Places the player on a floor and walks it right with D. It then sets a 铜钟 and the 猪八戒 companion
 * just ahead and taps J for two light swings. For each swing it checks that the state machine
 * enters the swing and that the attack trigger starts off, turns on at some frame and is off again
 * once the state returns to 正常移动. It also checks that the trigger touches 猪八戒 and that the hit
 * callback count rises by one.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : GameTest
    {
        /// <summary>
        /// Press and release fall in the same frame, which is then stepped at 1/60 s.
        /// </summary>
        static void Tap(Key k)
        {
            Keyboard.current.Press(k);
            Keyboard.current.Release(k);
            PlayerLoop.Frame(1f / 60f);
        }

        [Fact]
        public void The_placed_player_walks_and_a_light_swing_hits_the_other_side_once_then_hands_back_to_moving()
        {
            // Placed on a flat ground as the map change does it.
            var pc = PlayerOnFloor();
            var gm = GameManager.Instance;
            // The placed player is parented under the GameManager.
            Assert.Same(gm.transform, pc.transform.parent);
            NoExceptions();
            Run(0.2f);
            Keyboard.current.Press(Key.D);
            Run(0.5f);
            Keyboard.current.Release(Key.D);
            Run(0.3f);
            float x = pc.transform.position.x;
            // 0.5 s of D, then stopping, must carry the player past x 2.
            Assert.True(x > 2, $"walked to {x}");
            Assert.Equal(Player_StateName_Type.正常移动, pc._FSM.currStateName);

            // In front: a bell (side 2) and the companion 猪八戒 (side 1, the player's own).
            var bell = new GameObject("铜钟");
            // Kept inactive while its fields are set, so that Awake and OnEnable on C_铜钟 run with
            // _铜钟ID and _Tsf_Model already in place.
            bell.SetActive(false);
            bell.transform.position = new Vector3(x + 1.5f, 0.5f);
            bell.AddComponent<BoxCollider2D>().isTrigger = true;
            var 钟 = bell.AddComponent<C_铜钟>();
            钟._铜钟ID = 1;
            钟._Tsf_Model = bell.transform;
            bell.SetActive(true);
            gm.F_解锁同伴(3001);
            gm.F_生成同伴();
            var 八戒 = Object.FindObjectOfType<NPCAI_猪八戒>();
            八戒.transform.position = new Vector3(x + 1.5f, 0);
            Run(0.1f);

            var mono = pc.GetComponent<PlayerMono组件>();
            var box = mono._GO_CO_攻击判断触发器.GetComponent<Collider2D>();
            int hits = 0;
            // Counts every hit that the attack check reports.
            mono._C_攻击判断._攻击命中回调 += () => hits++;
            foreach (var (state, n) in new[] { (Player_StateName_Type.轻棍1, 1), (Player_StateName_Type.轻棍2, 2) })
            {
                Tap(Key.J);
                Assert.Equal(state, pc._FSM.currStateName);
                Assert.False(mono._GO_CO_攻击判断触发器.activeSelf);
                bool on = false, 碰到八戒 = false;
                RunUntil(() =>
                {
                    on |= mono._GO_CO_攻击判断触发器.activeSelf;
                    碰到八戒 |= box.IsTouching(八戒.GetComponent<Collider2D>());
                    return pc._FSM.currStateName == Player_StateName_Type.正常移动;
                }, 2);
                Assert.True(on && 碰到八戒);
                Assert.False(mono._GO_CO_攻击判断触发器.activeSelf);
                // n is cumulative, so each swing adds exactly one hit.
                Assert.Equal(n, hits);
            }
            // The swings set the first flag of bell 1 in the save.
            Assert.True(MyDataManager.Instance._Data_SL._钟1[0]);
            NoExceptions();
        }
    }
}
