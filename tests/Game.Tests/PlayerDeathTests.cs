/*
 * Places real grunt prefabs beside the staged player, or boots into map 102 with its own grunts,
 * and drives fights through the frame loop and keyboard. The tests check the health lost on a
 * strike and the push away from it, and arrows blocked while U is held. They also check a roll
 * timed to the swordsman's hitbox, death with respawn after 上香, the one revive from 名刀司命, and the
 * death event raised from inside 聚形散气.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The player's side against real grunts: hits, blocks, the perfect dodge, death and respawn, the 名刀司命 revive.</summary>
    public class PlayerDeathTests : GruntTest
    {
        [Fact]
        public void A_strike_knocks_the_player_back_a_spin_blocks_arrows_and_a_roll_into_a_strike_is_a_perfect_dodge()
        {
            Stage();
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 2.5f);
            float hp = P._Data._Curr生命;
            RunUntil(() => P._FSM.currStateName == Player_StateName_Type.受击, 15);
            // Exactly the swordsman's _Atk is lost, checked to 3 decimal places.
            Assert.Equal(hp - 狼._Data._Atk, P._Data._Curr生命, 3);
            float x = P.transform.position.x;
            Run(0.1f);
            // The product is positive only when the movement since the hit points the same way as
            // the player's offset from the hit position.
            Assert.True((P.transform.position.x - x) * (x - P._BeAttack_Pos.x) > 0, "pushed away from the strike");
            Object.Destroy(狼.gameObject);

            // 棍花 (U held) blocks arrows: stamina pays, HP stays
            var 弓 = Place<EnemyAI_狼弓手>("狼弓手", 6);
            // Up to 2 s for the player to leave 受击 before the block.
            RunUntil(() => P._FSM.currStateName == Player_StateName_Type.正常移动, 2);
            P.F_SetPos(Vector2.zero);
            // Faces right, toward the archer placed at x 6.
            P.F_玩家转向_强制(1);
            hp = P._Data._Curr生命;
            Keyboard.current.Press(Key.U);
            int arrows = 0;
            // Steps frame by frame, up to 10 s, while U stays held. Any 火花 effect in the scene
            // counts as a blocked arrow.
            for (float t = 0; t < 10 && arrows == 0; t += 1f / 60f)
            {
                PlayerLoop.Frame(1f / 60f);
                arrows = Object.FindObjectsOfType<C_特效_火花>().Length;
            }
            Keyboard.current.Release(Key.U);
            Assert.True(arrows > 0, "an arrow was blocked");
            Assert.Equal(hp, P._Data._Curr生命);
            Object.Destroy(弓.gameObject);
            Run(2);

            // a roll as the strike comes out
            Random.InitState(3);
            P.F_SetPos(Vector2.zero);
            var 狼2 = Place<EnemyAI_狼剑客>("狼剑客", 2.5f);
            hp = P._Data._Curr生命;
            var 判定 = 狼2._Data._Mono组件._C_攻击判断.gameObject;
            // The roll is pressed on the first frame the swordsman's attack-check object is
            // active.
            RunUntil(() => 判定.activeInHierarchy, 15);
            Press(Key.L);
            // 完美闪避 must follow within half a second, with no health lost.
            RunUntil(() => P._FSM.currStateName == Player_StateName_Type.完美闪避, 0.5f);
            Assert.Equal(hp, P._Data._Curr生命);
            NoExceptions();
        }

        [Fact]
        public void Death_respawns_the_player_at_the_last_shrine_with_the_map_reloaded()
        {
            Boot();
            NewGameIn(102);
            P.F_SetPos(new Vector2(0, -1.5f));
            Run(0.2f);
            Press(Key.E);                       // 上香 here
            InPlay();
            var 狼 = Grunt<EnemyAI_狼剑客>("狼剑客_1");
            // 1000 damage kills 狼剑客_1 before the player dies, so the reload can be seen to bring
            // it back.
            狼.BeAttack(Hit(1000, 0));
            RunUntil(() => !狼.gameObject.activeSelf, 5);

            var 弓 = Grunt<EnemyAI_狼弓手>("狼弓手_1");
            // Five units left of the archer and with 1 health, so the first arrow that lands
            // kills.
            P.F_SetPos((Vector2)弓.transform.position - new Vector2(5, 0));
            P._Data._Curr生命 = 1;
            RunUntil(() => P._FSM.currStateName == Player_StateName_Type.死亡, 15);
            Assert.True(P._Data._Is死亡);
            Assert.False(GameManager._CanPlay);
            // After death, play stops and the UI goes to 切换地图 within 5 s.
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.切换地图, 5);
            InPlay();
            Assert.Equal(102, Map._MapID);
            Vector2 at = P.transform.position;
            // Respawn must be near x 0 and at or below y -2, where the player stood for 上香.
            Assert.True(at.y <= -2 && Mathf.Abs(at.x) <= 1, $"respawned at {at}");
            Assert.False(P._Data._Is死亡);
            Assert.Equal(P._Data._CurrMax生命, P._Data._Curr生命);
            // The swordsman killed before the death is active again and at full health.
            Assert.True(狼.gameObject.activeSelf);
            Assert.Equal(狼._Data._MaxHP, 狼._Data._Curr生命);
            NoExceptions();
        }

        [Fact]
        public void 名刀司命_turns_the_first_death_into_a_moment_of_invulnerability_and_only_once()
        {
            Stage();
            var save = MyDataManager.Instance._Data_SL;
            // Equipping companion 3002 is what gives the _名刀司命 flag seen below.
            save._List_已解锁_同伴.Add(3002);
            save._当前使用同伴 = 3002;
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 2.5f);
            P._Data._Curr生命 = 1;
            RunUntil(() => P._FSM.currStateName == Player_StateName_Type.死亡, 15);
            // The death state is entered, yet _Is死亡 stays false and _名刀司命 is set.
            Assert.False(P._Data._Is死亡);
            Assert.True(P._Data._名刀司命);
            RunUntil(() => P._FSM.currStateName == Player_StateName_Type.正常移动, 1);
            float hp = P._Data._Curr生命;
            // While _名刀司命 holds, a 50 hit leaves health unchanged.
            P._Data.BeAttack(Hit(50, 3));
            Assert.Equal(hp, P._Data._Curr生命);
            // Waits up to 10 s for the flag to clear. The same hit then kills.
            RunUntil(() => !P._Data._名刀司命, 10);

            P._Data.BeAttack(Hit(50, 3));
            Assert.True(P._Data._Is死亡);
            Assert.Equal(Player_StateName_Type.死亡, P._FSM.currStateName);
            NoExceptions();
        }

        [Fact]
        public void Death_in_聚形散气_raises_the_death_event_as_any_death_does()
        {
            Stage();
            // Unlocking 聚形散气 in the save lets key 2 cast it after the 1.2 s wait.
            MyDataManager.Instance._Data_SL._解锁_聚形散气 = true;
            int deaths = 0;
            // Counts every 死亡 event raised from here on. Exactly one must be seen.
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_死亡._EventID, _ => deaths++);
            Run(1.2f);
            Press(Key.Digit2);
            Assert.True(P._Data._Is聚形散气);
            // With 1 health, a single hit of 50 kills while 聚形散气 is active.
            P._Data._Curr生命 = 1;
            P._Data.BeAttack(Hit(50, 3));
            Assert.Equal(Player_StateName_Type.死亡, P._FSM.currStateName);
            Assert.Equal(1, deaths);
            NoExceptions();
        }
    }
}
