/*
 * Exercises the BELTELIO event bus, timer manager and singleton lookup in a running engine. Each
 * test sets up handlers, timers or components, lets time pass with Run, then checks call order,
 * counts and object lifetimes.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BeltelioTests : EngineTest
    {
        [Fact]
        public void Events_reach_subscribers_in_order_until_they_unsubscribe()
        {
            var got = new List<string>();
            // Declared before assignment so the lambda can pass itself to UnSubscribe.
            System.Action<BELTELIO_EventArgs> first = null;
            first = a =>
            {
                got.Add("first " + ((EventArgs_Player_酒_Change)a)._当前Val);
                BELTELIO_EventManager.Instance.UnSubscribe(EventArgs_Player_酒_Change._EventID, first);
            };
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_酒_Change._EventID, first);
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_酒_Change._EventID, a => got.Add("second " + ((EventArgs_Player_酒_Change)a)._最大Val));

            // The first trigger reaches both handlers and the first removes itself. The second
            // reaches only the second handler. The death event has another id and reaches neither.
            EventArgs_Player_酒_Change.Trigger(3, -1, 5);
            EventArgs_Player_酒_Change.Trigger(2, -1, 5);
            EventArgs_Player_死亡.Trigger();

            Assert.Equal(new[] { "first 3", "second 5", "second 5" }, got);
        }

        [Fact]
        public void A_timer_user_is_called_back_after_its_time_in_game_time()
        {
            var floor = new GameObject("地板").AddComponent<EnemyAI_火焰山土地_阴阳地板>();
            floor.F_延迟销毁();
            Run(1.4f);
            Assert.True(floor != null);
            // At timeScale 0 the extra second does not advance the timer. It has fired once 0.2
            // more scaled seconds pass after the 1.4 already counted.
            Time.timeScale = 0;
            Run(1f);
            Assert.True(floor != null);
            Time.timeScale = 1;
            Run(0.2f);
            Assert.True(floor == null);
            NoExceptions();
        }

        [Fact]
        public void Timers_loop_replace_by_id_and_drop_with_their_owner()
        {
            var tm = BELTELIO_TimerManager.Instance;
            int loops = 0, replaced = 0, replacing = 0, orphan = 0;
            // The trailing 3 is the loop count asserted below.
            tm.AddTimer(this, 0.5f, () => loops++, 0, BELTELIO_UpdateTimeMode.默认, 3);
            tm.AddTimer(this, 42, 0.5f, () => replaced++);
            // Reusing id 42 replaces the 0.5 second timer, so only this one fires.
            tm.AddTimer(this, 42, 1f, () => replacing++);
            var owner = new GameObject("owner");
            tm.AddTimer(owner, 1f, () => orphan++);
            // orphan stays 0 only if both this cancelled timer and the owner's timer are dropped.
            int cancelled = tm.AddTimer(this, 0.2f, () => orphan++);
            tm.RemoveTimer(cancelled);
            Object.Destroy(owner);

            Run(3f);
            Assert.Equal(3, loops);
            Assert.Equal(0, replaced);
            Assert.Equal(1, replacing);
            Assert.Equal(0, orphan);
        }

        [Fact]
        public void A_singleton_is_the_scene_object_else_a_new_one_kept_across_loads()
        {
            var placed = new GameObject("placed").AddComponent<BELTELIO_TimerManager>();
            // The later duplicate should be destroyed, leaving the first as the instance.
            var second = new GameObject("second").AddComponent<BELTELIO_TimerManager>();
            Run(0.1f);
            Assert.Same(placed, BELTELIO_TimerManager.Instance);
            Assert.Same(placed, BELTELIO_TimerManager._I);
            Assert.True(second == null);

            // With no manager in the scene, Instance creates an object named after the type, which
            // must survive LoadScene.
            var made = BELTELIO_EventManager.Instance;
            Assert.Equal("BELTELIO_EventManager", made.name);
            SceneManager.LoadScene("Test");
            Run(0.1f);
            Assert.Same(made, BELTELIO_EventManager.Instance);
            Assert.True(made != null);
        }
    }
}
