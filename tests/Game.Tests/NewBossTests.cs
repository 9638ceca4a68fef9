/*
 * Drives boss prefabs and the 黄眉 map through the game's own frame loop, then asserts on their
 * state machines, their health and the save data. Place puts the player on a floor, marks the
 * boss's meeting dialogue done and instantiates the prefab at (x, 0). The theory and the 虎先锋 test
 * then step frames until the player loses health. The 黄眉 test boots the real game into a map and
 * finds each stage by name prefix with Stage. It kills each stage through Hit and checks the blood
 * mist, time scale, door flags and defeat record between stages.
 */
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bosses whose classes were missing: their prefabs beside the placed player, and 黄眉's chain in its map.</summary>
    public class NewBossTests : GameTest
    {
        /// <summary>
        /// Set by each call to Place and read afterwards for the player's position and health.
        /// </summary>
        PlayerController _pc;

        /// <summary>Boots, places the player at the origin on a floor as EnemyTests does, and spawns the boss prefab at (x, 0)
        /// as C_Boss生成器 does (its meeting dialogue marked seen, so play goes on).</summary>
        T Place<T>(string boss, float x, Enum_对话 见面) where T : EnemyAI_Boss
        {
            _pc = PlayerOnFloor();
            // Runs before Instantiate, so the flag is already set when the prefab's components
            // start. The 百眼魔君 case passes Enum_对话.NULL.
            MyDataManager.Instance.F_完成对话((int)见面);
            var prefab = (GameObject)AssetLoader.Load($"Assets/_03_Prefabs/Boss/{boss}.prefab", typeof(GameObject));
            // Unity's GetComponent returns null if the prefab has no component of type T. The
            // theory asks only for the EnemyAI_Boss base.
            return Object.Instantiate(prefab, new Vector3(x, 0), Quaternion.identity).GetComponent<T>();
        }

        [Theory]
        [InlineData("虎先锋", typeof(EnemyState_虎先锋_攻击), Enum_对话.虎先锋前置对话)]
        [InlineData("寅虎", typeof(EnemyState_寅虎_攻击), Enum_对话.寅虎前置对话)]
        [InlineData("赤尻马猴", typeof(EnemyState_赤尻马猴_攻击), Enum_对话.赤尻马猴一番战前置对话)]
        [InlineData("毒敌大王", typeof(EnemyState_毒敌大王_攻击), Enum_对话.毒敌大王前置对话_碎罐后)]
        [InlineData("百眼魔君", typeof(EnemyState_百眼魔君_攻击), Enum_对话.NULL)]
        [InlineData("亢金星君", typeof(EnemyState_亢金星君_攻击), Enum_对话.亢金星君前置对话)]
        public void Each_new_attack_state_plays_a_move_that_hits_the_player(string boss, System.Type state, Enum_对话 见面)
        {
            // x = 5 puts the boss five units to the player's right, so it has to close that
            // distance before a move can land.
            var ai = Place<EnemyAI_Boss>(boss, 5, 见面);
            // Assert.IsType needs the exact class given for that boss in the attack slot; a
            // subclass would fail.
            Assert.IsType(state, ai._FSM.states[EnemyStateName_Type.攻击]);
            float hp = _pc._Data._Curr生命;
            var 出招 = EnemyStateName_Type.站立;
            // Up to 20 seconds of 60 Hz frames, which is 1200 steps. The loop stops on the first
            // frame the player's health drops below its starting value.
            for (float t = 0; t < 20 && _pc._Data._Curr生命 >= hp; t += 1f / 60f)
            {
                // Keeps the last state that is neither 站立 nor 追击, so 出招 names the move in play
                // when the damage lands.
                if (ai._FSM.currStateName != EnemyStateName_Type.站立 && ai._FSM.currStateName != EnemyStateName_Type.追击) 出招 = ai._FSM.currStateName;
                PlayerLoop.Frame(1f / 60f);
            }
            // Damage taken while the last move was anything but 攻击 still fails the test.
            bool 攻击中受伤 = _pc._Data._Curr生命 < hp && 出招 == EnemyStateName_Type.攻击;
            Assert.True(攻击中受伤);
            NoExceptions();
        }

        [Fact]
        public void A_swing_on_虎先锋s_铜头铁臂_is_parried_and_answered_with_the_fast_punch()
        {
            var 虎 = Place<EnemyAI_虎先锋>("虎先锋", 1.6f, Enum_对话.虎先锋前置对话);
            Run(0.1f);
            // The stance is one of five close moves: enter the attack until it comes up.
            for (int i = 0; i < 200 && !虎._Is铜头铁臂; i++)
            {
                // Each round forces a fresh entry into the attack state and gives it 0.25 s. After
                // 200 rounds the loop gives up and the assert below fails.
                虎.ChangeState(EnemyStateName_Type.攻击);
                Run(0.25f);
                // Puts the player back at the origin before the next round, in case a move has
                // moved it.
                _pc.F_SetPos(Vector2.zero);
            }
            Assert.True(虎._Is铜头铁臂);
            Assert.Equal(EnemyStateName_Type.攻击, 虎._FSM.currStateName);
            float bossHp = 虎._Data._Curr生命, hp = _pc._Data._Curr生命;

            // Scale x is 1 when the boss stands at positive x and -1 otherwise, which turns the
            // player toward the boss before the swing.
            _pc.transform.localScale = new Vector3(虎.transform.position.x > 0 ? 1 : -1, 1, 1);
            Keyboard.current.Press(Key.J); Keyboard.current.Release(Key.J);
            // The stance must end within one second of the J tap.
            RunUntil(() => !虎._Is铜头铁臂, 1);
            // Unchanged boss health means the swing was parried and not taken as damage.
            Assert.Equal(bossHp, 虎._Data._Curr生命);
            Run(0.1f);
            // The answer must be the 直拳_快 state on animator layer 0.
            Assert.True(虎._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("直拳_快"));
            // That punch then has to take player health within one second.
            RunUntil(() => _pc._Data._Curr生命 < hp, 1);
            NoExceptions();
        }

        /// <summary>
        /// Puts damage straight into BeAttack from the origin with stagger set, with no player
        /// swing involved. 99999 serves below as a killing blow.
        /// </summary>
        static void Hit(EnemyAI_Base boss, float atk) => boss.BeAttack(new AttackInfo { atk_生命 = atk, atk_Pos = Vector2.zero, atk_有僵直 = true });

        /// <summary>
        /// Returns null until a living 黄眉 with that name prefix exists. The RunUntil waits below
        /// poll it for exactly that.
        /// </summary>
        static EnemyAI_黄眉 Stage(string name) => Object.FindObjectsOfType<EnemyAI_黄眉>().FirstOrDefault(b => b.name.StartsWith(name) && !b._Data._Is死亡);

        [Fact]
        public void 黄眉s_three_stages_chain_in_小雷音寺_under_the_blood_mist_and_only_the_last_is_a_victory()
        {
            Boot();
            // These three dialogues are marked finished before the game is started.
            foreach (var d in new[] { Enum_对话.黄眉一番战前置对话, Enum_对话.黄眉二番战前置对话, Enum_对话.击败黄眉二番战 }) MyDataManager.Instance.F_完成对话((int)d);
            // Points the save's 上香地图ID at 303 before 开始游戏 is clicked.
            MyDataManager.Instance._Data_SL._上香地图ID = 303;
            Click("Btn_开始游戏");
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);
            var 生成器 = Object.FindObjectOfType<C_Boss生成器_黄眉>();
            var 门 = MapManager.Instance.F_得到当前地图()._List_传送区域;
            // Each 传送区域 starts with _已上锁_解锁 false. The same list is checked for true after the
            // last stage falls.
            Assert.All(门, d => Assert.False(d._已上锁_解锁));

            // Stage 1 comes in its golden body: a light hit lands at 20%.
            var 一 = Stage("黄眉_1");
            Assert.True(一._金身 && !生成器._PS_血雾.isPlaying);
            float hp = 一._Data._Curr生命;
            Hit(一, 100);
            // A hit of 100 must take exactly 20, checked to 3 decimal places. That is the 20% the
            // golden body lets through.
            Assert.Equal(hp - 20, 一._Data._Curr生命, 3);
            // The killing blow on stage 1 must start the blood mist on the same frame.
            Hit(一, 99999);
            Assert.True(生成器._PS_血雾.isPlaying);
            Vector2 消失处 = 一.transform.position;
            RunUntil(() => Stage("黄眉_2") != null, 3);
            // Stage 2 appears where stage 1 vanished, and time scale stays at 1.
            Assert.Equal(消失处, (Vector2)Stage("黄眉_2").transform.position);
            Assert.Equal(1, Time.timeScale);

            Hit(Stage("黄眉_2"), 99999);
            RunUntil(() => Stage("黄眉_3") != null, 3);
            // Stage 3 appears at the spawner's own position instead, and the mist is off by then.
            Assert.Equal((Vector2)生成器.transform.position, (Vector2)Stage("黄眉_3").transform.position);
            Assert.False(生成器._PS_血雾.isPlaying);
            // No defeat is recorded for 黄眉_2 yet, even though stage 2 is dead.
            Assert.False(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.黄眉_2));

            Hit(Stage("黄眉_3"), 99999);
            Run(2f);
            // Two seconds after the final kill, the game stands paused at time scale 0.
            Assert.Equal(0, Time.timeScale);
            // Two Space presses, each held for one 60 Hz frame and followed by 0.1 s, get past
            // what paused the game.
            for (int i = 0; i < 2; i++) { Keyboard.current.Press(Key.Space); PlayerLoop.Frame(1f / 60f); Keyboard.current.Release(Key.Space); Run(0.1f); }
            // Only now is 黄眉_2 recorded as beaten and every door flag true. Within 6 s, no 黄眉
            // object is left.
            Assert.True(MyDataManager.Instance.F_判断Boss是否已经击败((int)Enum_Enemy.黄眉_2));
            Assert.All(门, d => Assert.True(d._已上锁_解锁));
            RunUntil(() => Object.FindObjectsOfType<EnemyAI_黄眉>().Length == 0, 6);
            NoExceptions();
        }
    }
}
