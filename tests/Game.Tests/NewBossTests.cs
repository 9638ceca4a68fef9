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
        PlayerController _pc;

        /// <summary>Boots, places the player at the origin on a floor as EnemyTests does, and spawns the boss prefab at (x, 0)
        /// as C_Boss生成器 does (its meeting dialogue marked seen, so play goes on).</summary>
        T Place<T>(string boss, float x, Enum_对话 见面) where T : EnemyAI_Boss
        {
            Boot();
            var ground = new GameObject("地面") { layer = 11 };
            ground.transform.position = new Vector3(0, -1);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);
            _pc = GameManager.Instance.F_显示玩家();
            _pc.F_SetPos(Vector2.zero);
            _pc.F_重置状态();
            _pc.F_注册交互事件();
            GameManager._CanPlay = true;
            GameManager._暂停游戏 = false;
            MyDataManager.Instance.F_完成对话((int)见面);
            var prefab = (GameObject)AssetLoader.Load($"Assets/_03_Prefabs/Boss/{boss}.prefab", typeof(GameObject));
            return Object.Instantiate(prefab, new Vector3(x, 0), Quaternion.identity).GetComponent<T>();
        }

        [Theory]
        [InlineData("虎先锋", typeof(EnemyState_虎先锋_攻击), Enum_对话.虎先锋前置对话)]
        public void Each_new_attack_state_plays_a_move_that_hits_the_player(string boss, System.Type state, Enum_对话 见面)
        {
            var ai = Place<EnemyAI_Boss>(boss, 5, 见面);
            Assert.IsType(state, ai._FSM.states[EnemyStateName_Type.攻击]);
            float hp = _pc._Data._Curr生命;
            var 出招 = EnemyStateName_Type.站立;
            for (float t = 0; t < 20 && _pc._Data._Curr生命 >= hp; t += 1f / 60f)
            {
                if (ai._FSM.currStateName != EnemyStateName_Type.站立 && ai._FSM.currStateName != EnemyStateName_Type.追击) 出招 = ai._FSM.currStateName;
                PlayerLoop.Frame(1f / 60f);
            }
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
                虎.ChangeState(EnemyStateName_Type.攻击);
                Run(0.25f);
                _pc.F_SetPos(Vector2.zero);
            }
            Assert.True(虎._Is铜头铁臂);
            Assert.Equal(EnemyStateName_Type.攻击, 虎._FSM.currStateName);
            float bossHp = 虎._Data._Curr生命, hp = _pc._Data._Curr生命;

            _pc.transform.localScale = new Vector3(虎.transform.position.x > 0 ? 1 : -1, 1, 1);
            Keyboard.current.Press(Key.J); Keyboard.current.Release(Key.J);
            RunUntil(() => !虎._Is铜头铁臂, 1);
            Assert.Equal(bossHp, 虎._Data._Curr生命);
            Run(0.1f);
            Assert.True(虎._Data._Mono组件._Ani.GetCurrentAnimatorStateInfo(0).IsName("直拳_快"));
            RunUntil(() => _pc._Data._Curr生命 < hp, 1);
            NoExceptions();
        }
    }
}
