/*
 * Unit checks for the framework under the game: the state machine's callback order, the timer's
 * three time modes and its carry-over, a JSON round trip of an asset holding dictionaries, and the
 * list helpers. They run on the plain engine base, with no game booted.
 */
using System;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests : EngineTest
    {
        enum Names { A, B, C }
        /// <summary>
        /// Logs each callback, tagged with its name, into a shared list so the test can assert the
        /// exact order.
        /// </summary>
        class Recorder : IState
        {
            public readonly string Name; public readonly List<string> Log;
            public Recorder(string n, List<string> log) { Name = n; Log = log; }
            public void OnEnter() => Log.Add("enter " + Name);
            public void OnExit() => Log.Add("exit " + Name);
            public void OnUpdate() => Log.Add("update " + Name);
        }

        [Fact]
        public void Fsm_exits_then_notifies_then_enters_and_ignores_unknown_states()
        {
            var log = new List<string>();
            var fsm = new BELTELIO_FSM<Names, Recorder>();
            Assert.True(fsm.AddState(Names.A, new Recorder("A", log)));
            Assert.True(fsm.AddState(Names.B, new Recorder("B", log)));
            // A second registration under an existing key is refused, and A's recorder is kept.
            Assert.False(fsm.AddState(Names.A, new Recorder("A2", log)));
            fsm.OnStateChange += (from, to) => log.Add($"change {from}->{to} cur {fsm.currStateName}");

            // Changing into A from the start logs A->A with no exit, so the starting current name
            // is the enum default A.
            fsm.ChangeState(Names.A);
            fsm.ChangeState(Names.B);
            fsm.OnUpdate();
            // The handler sees the old state as current: A->B is logged after exit A and before
            // enter B, while cur is still A.
            Assert.Equal(new[] { "change A->A cur A", "enter A", "exit A", "change A->B cur A", "enter B", "update B" }, log);
            Assert.Equal(Names.A, fsm.lastState);

            log.Clear();
            // An unregistered state returns false, fires no callbacks and leaves the current state
            // unchanged.
            Assert.False(fsm.ChangeState(Names.C));
            Assert.Empty(log);
            Assert.Equal(Names.B, fsm.currStateName);
        }

        [Fact]
        public void Timer_waits_its_delay_in_scaled_time_and_keeps_the_overflow()
        {
            // In 默认 mode only the first argument of UpdateTime counts, so the 9 and the 0 passed
            // second do not advance it.
            var t = new BELTELIO_Timer(null, 1, 1f, null, 0.5f, BELTELIO_UpdateTimeMode.默认, 2);
            Assert.False(t.UpdateTime(0.6f, 9f, 1));   // delay eaten; the extra 0.1 is dropped
            Assert.False(t.UpdateTime(0.9f, 0f, 1));
            Assert.True(t.UpdateTime(0.4f, 0f, 1));    // 1.3: one cycle, 0.3 carried
            Assert.Equal(1, t._循环次数);
            // The carried 0.3 plus 0.8 makes 1.1, past the 1 s delay. It fires again and the loop
            // count drops from 1 to 0, yet _Is完成 stays false.
            Assert.True(t.UpdateTime(0.8f, 0f, 1));
            Assert.Equal(0, t._循环次数);
            Assert.False(t._Is完成);

            // In 未缩放时间 mode only the second argument counts: 5 scaled seconds do nothing, and two
            // unscaled steps of 0.5 s reach the 1 s delay.
            var unscaled = new BELTELIO_Timer(null, 2, 1f, null, 0, BELTELIO_UpdateTimeMode.未缩放时间);
            Assert.False(unscaled.UpdateTime(5f, 0.5f, 1));
            Assert.True(unscaled.UpdateTime(0f, 0.5f, 1));
            // In 帧计算 mode each call counts one frame whatever times are passed, so the third call
            // reaches the delay of 3.
            var frames = new BELTELIO_Timer(null, 3, 3f, null, 0, BELTELIO_UpdateTimeMode.帧计算);
            Assert.False(frames.UpdateTime(1f, 1f, 1));
            Assert.False(frames.UpdateTime(1f, 1f, 1));
            Assert.True(frames.UpdateTime(0f, 0f, 1));
        }

        [Fact]
        public void MyDictionary_survives_a_json_round_trip_of_its_asset()
        {
            var so = ScriptableObject.CreateInstance<SOData_PlayerLevel>();
            so._Dict_PlayerLevel_Info.Add(1001, new DataInfo_PlayerLevel_Buff { _BuffID = 1001, _每一级数值 = 2.5f });
            so._Dict_PlayerLevel_Info_Btn.Add(7, new DataInfo_PlayerLevel_Btn { _BtnID = 7, _Btn_等级上限 = 3, _List_BuffID = new[] { 1001 } });

            // After the JSON round trip, both dictionaries come back with their entries under the
            // same keys.
            var back = JsonUtility.FromJson<SOData_PlayerLevel>(JsonUtility.ToJson(so));
            Assert.Equal(2.5f, back._Dict_PlayerLevel_Info[1001]._每一级数值);
            Assert.Equal(new[] { 1001 }, back._Dict_PlayerLevel_Info_Btn[7]._List_BuffID);
            // _每一级消耗点数 was never set but reads 1, so the field's default survives serialization.
            Assert.Equal(1, back._Dict_PlayerLevel_Info[1001]._每一级消耗点数);
        }

        [Fact]
        public void ListExts_adds_only_new_items_and_picks_every_index()
        {
            var l = new List<int> { 1 };
            // TryAdd skips the 1 already present. TryAddRange takes null without adding anything,
            // then adds 3.
            l.TryAdd(1); l.TryAdd(2);
            l.TryAddRange(null); l.TryAddRange(new[] { 3 });
            Assert.Equal(new[] { 1, 2, 3 }, l);

            var seen = new HashSet<int>();
            // 200 draws from three items: missing any index has chance 3·(2/3)^200, which is
            // negligible.
            for (int i = 0; i < 200; i++) seen.Add(l.GetRandom());
            Assert.Equal(3, seen.Count);
        }
    }
}
