/*
 * Drives the player's moves on a booted game through simulated key presses, then checks the
 * player's state machine and data. Enter writes a save file and hands over to Continue, which
 * boots, clicks the start button, waits until the map is playable and hides the map's enemies, so
 * each check begins from an empty map. After that, key helpers advance frames while keys are down,
 * and builders spawn an enemy prefab or a switched-off attack trigger near the player. D, State
 * and Pos are read live after each step, and the asserts check them against move coefficients
 * looked up through MyDataManager.
 */
using System;
using System.IO;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Object = UnityEngine.Object;
using Xunit;

namespace Game.Tests
{
    /// <summary>A run that continues a save into its map, with the player's keys and an enemy placed beside it.</summary>
    public abstract class PlayerRun : GameTest
    {
        /// <summary>
        /// Each of these reads through P on every access, so they give current values rather than a
        /// copy taken at setup.
        /// </summary>
        protected static Player_StateData D => P._Data;
        protected static Player_StateName_Type State => P._FSM.currStateName;
        protected static Vector2 Pos => P.transform.position;

        /// <summary>Writes the save as MyDataManager does, boots and continues into its map with 开始游戏.</summary>
        protected void Enter(Action<PlayerItemDataInfo> save = null, Host.BootOptions options = null)
        {
            // The defaults are set before the callback runs, so a test's save action can override
            // map 101 or the triggered chapter entry.
            var data = new PlayerItemDataInfo { _上香地图ID = 101 };
            data._List_章节提示_ID_已经触发.Add(0);
            save?.Invoke(data);
            Directory.CreateDirectory(SaveDir);
            // The file is written before Continue boots, so it is already on disk when the start
            // button is clicked.
            File.WriteAllText(Path.Combine(SaveDir, "PlayerItemDataInfo.json"), JsonUtility.ToJson(data));
            Continue(options);
        }

        /// <summary>Boots and continues the save with 开始游戏 until the map is playable.</summary>
        protected void Continue(Host.BootOptions options = null)
        {
            Boot(options);
            Click("Btn_开始游戏");
            // Both conditions must hold at once, the main in-game UI state and _CanPlay, within 5
            // seconds; a further 1.1 s then passes before enemies are hidden.
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);
            Run(1.1f);
            // the map's own grunts are put away as a map change hides them; each test places what it needs
            foreach (var e in Object.FindObjectsOfType<EnemyAI_Base>()) ((IEnemy)e).F_隐藏();
        }

        protected static void Tap(Key k)
        {
            // The key is down for exactly one 1/60 s frame, and the release gets a frame of its
            // own, so two Taps in a row are seen as two separate presses.
            Keyboard.current.Press(k);
            PlayerLoop.Frame(1f / 60f);
            Keyboard.current.Release(k);
            PlayerLoop.Frame(1f / 60f);
        }

        protected static void Hold(Key k, float s)
        {
            // The key stays down for s seconds of run time, and the release frame lets the game
            // see the key go up before the caller checks anything.
            Keyboard.current.Press(k);
            Run(s);
            Keyboard.current.Release(k);
            PlayerLoop.Frame(1f / 60f);
        }

        /// <summary>An enemy prefab shown dx beside the player, as EnemyTests.Place does.</summary>
        protected static T Place<T>(string enemy, float dx) where T : EnemyAI_Base
        {
            // The path comes from the prefab name, for example "狼剑客" loads
            // Assets/_03_Prefabs/Enemy/狼剑客.prefab.
            var prefab = (GameObject)AssetLoader.Load($"Assets/_03_Prefabs/Enemy/{enemy}.prefab", typeof(GameObject));
            // The enemy spawns dx along x from the player at the same height, so a negative dx
            // puts it on the left. Every call makes a new "EnemyList" parent object.
            var ai = UnityEngine.Object.Instantiate(prefab, (Vector3)(Pos + new Vector2(dx, 0)), Quaternion.identity, new GameObject("EnemyList").transform).GetComponent<T>();
            ((IEnemy)ai).F_显示();
            return ai;
        }

        protected static void Until(Player_StateName_Type s, float max) => RunUntil(() => State == s, max);

        /// <summary>An enemy's melee hitbox as the swordsman's prefab holds it, switched off, over the player.</summary>
        protected static GameObject Hitbox(float 伤害)
        {
            // Both objects use layer 2, and the root is created inactive, so nothing is hit until
            // the caller runs SetActive(true). The position is Pos at creation and does not follow
            // the player afterwards.
            var go = new GameObject("攻击判断") { layer = 2 };
            go.SetActive(false);
            go.transform.position = Pos;
            // A kinematic Rigidbody2D lets the trigger child report contacts without physics
            // moving the object.
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            var c = go.AddComponent<C_攻击判断>();
            c._阵营 = 2;
            c._伤害 = 伤害;
            var box = new GameObject("判定框") { layer = 2 };
            // SetParent with false keeps the child's local position at zero, so the 12×6 box is
            // centred on the root.
            box.transform.SetParent(go.transform, false);
            var col = box.AddComponent<BoxCollider2D>();
            col.isTrigger = true;
            col.size = new Vector2(12, 6);
            return go;
        }
    }

    /// <summary>The player's moves from the keys, on the real Player prefab in map 101.</summary>
    public class PlayerMovesTests : PlayerRun
    {
        [Fact]
        public void Light_presses_chain_轻棍1_2_3_inside_the_combo_window_and_start_over_after_it()
        {
            Enter();
            float 气力 = D._Curr气力;
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.轻棍1, State);
            // The first light swing must cost the stamina of move entry 1002, compared to one
            // decimal place.
            Assert.Equal(气力 - MyDataManager.F_Get_Player_招式系数(1002)._气力消耗, D._Curr气力, 1);
            Tap(Key.J);
            Until(Player_StateName_Type.轻棍2, 1);
            Tap(Key.J);
            Until(Player_StateName_Type.轻棍3, 1);
            // Once 轻棍3 has played out to 正常移动, the chain resets and the next press is 轻棍1 again.
            Until(Player_StateName_Type.正常移动, 2);
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.轻棍1, State);

            // After 轻棍1 a press within its 0.3 s window goes on to 轻棍2; one after it starts over.
            Until(Player_StateName_Type.正常移动, 2);
            Run(0.1f);
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.轻棍2, State);
            Until(Player_StateName_Type.正常移动, 2);
            // 0.5 s of idle time is past the 0.3 s window, so this press starts over at 轻棍1.
            Run(0.5f);
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.轻棍1, State);
            NoExceptions();
        }

        [Fact]
        public void Holding_heavy_fills_beans_up_to_the_level_cap_and_the_release_strikes_with_them()
        {
            // A level of 12 in the save gives a bean cap of 3.
            Enter(s => s._Player等级 = 12);
            Assert.Equal(3, D.F_获取当前豆子上限());
            Keyboard.current.Press(Key.K);
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.蓄力, State);
            RunUntil(() => D._Curr豆子 == 3, 10);
            // The extra 0.5 s after reaching 3 shows that charging stops at the cap instead of
            // counting past it.
            Run(0.5f);
            Assert.Equal(3, D._Curr豆子);
            Keyboard.current.Release(Key.K);
            Run(0.05f);
            Assert.Equal(Player_StateName_Type.释放蓄力, State);
            // On release, every held bean moves into _释放豆子 and the held count drops to 0.
            Assert.Equal((3, 0), (D._释放豆子, D._Curr豆子));
            var 攻击 = P.GetComponent<PlayerMono组件>()._C_攻击判断;
            // Strike damage is _攻击力 times the damage factor of entry 1008. For example, 100 attack
            // with a factor of 2.5 gives 250.
            Assert.Equal(D._攻击力 * MyDataManager.F_Get_Player_招式系数(1008)._伤害系数, 攻击._伤害, 2);
            Assert.True(攻击._是强破坏力);
            Until(Player_StateName_Type.正常移动, 3);

            // A new game's level 0 holds one bean.
            MyDataManager.Instance._玩家等级 = 0;
            D._Curr等级 = 0;
            Hold(Key.K, 4);
            Run(0.05f);
            Assert.Equal((Player_StateName_Type.释放蓄力, 1), (State, D._释放豆子));
            NoExceptions();
        }

        [Fact]
        public void A_hit_early_in_a_roll_is_a_完美闪避_that_earns_a_bean_and_later_in_the_roll_it_just_misses()
        {
            Enter();
            var hit = Hitbox(50);
            float hp = D._Curr生命;
            Tap(Key.L);
            Assert.Equal(Player_StateName_Type.翻滚, State);
            Run(0.05f);
            // The trigger switches on 0.05 s into the roll, which is early enough to count as a
            // 完美闪避.
            hit.SetActive(true);
            Run(0.05f);
            Assert.Equal(Player_StateName_Type.完美闪避, State);
            Assert.Equal(1, D._Curr豆子);
            Assert.NotNull(Object.FindObjectOfType<Player_完美闪避残影>());
            Until(Player_StateName_Type.正常移动, 1);
            // The old trigger is removed so it cannot touch the player during the second roll.
            Object.Destroy(hit);

            hit = Hitbox(50);
            Tap(Key.L);
            // Here the trigger switches on 0.22 s into the roll. The roll continues, health is
            // unchanged and no second bean is earned.
            Run(0.22f);
            hit.SetActive(true);
            Run(0.05f);
            Assert.Equal(Player_StateName_Type.翻滚, State);
            Assert.Equal((hp, 1), (D._Curr生命, D._Curr豆子));
            NoExceptions();
        }

        [Fact]
        public void 棍花_blocks_an_arrow_for_stamina_and_with_talent_101_sends_it_back_threefold()
        {
            Enter();
            var prefab = (GameObject)AssetLoader.Load("Assets/_03_Prefabs/Enemy/狼弓手_弓箭.prefab", typeof(GameObject));
            C_弹道_弓箭 Shoot()
            {
                // Each arrow spawns 5 units right of the player and is started leftward with a
                // value of 20, so it flies at the player.
                var a = Object.Instantiate(prefab, (Vector3)(Pos + new Vector2(5, 0)), Quaternion.identity).GetComponent<C_弹道_弓箭>();
                a.F_Init(Vector2.left, 20);
                return a;
            }
            float hp = D._Curr生命, 气力 = D._Curr气力;
            Keyboard.current.Press(Key.U);
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.棍花, State);
            float 起 = D._Curr气力;
            Run(1f);
            // a second of spin costs the move's stamina cost
            Assert.Equal(起 - MyDataManager.F_Get_Player_招式系数(1010)._气力消耗, D._Curr气力, 0);
            var arrow = Shoot();
            RunUntil(() => arrow == null, 1);
            Assert.Equal(hp, D._Curr生命);
            // Stamina must have dropped more than 5 below the value before the spin, which covers
            // the spin cost plus the block.
            Assert.True(D._Curr气力 < 气力 - 5, $"stamina {D._Curr气力}");
            Assert.NotNull(Object.FindObjectOfType<C_特效_火花>());
            Keyboard.current.Release(Key.U);
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.正常移动, State);

            MyDataManager.Instance._玩家等级 = 1;
            // Adding button point 1900 at level 1 must succeed. Recomputing the points then
            // applies it before the next spin.
            Assert.True(MyDataManager.Instance.F_添加BtnID点数(1900, out _));
            MyDataManager.Instance.F_开始游戏_计算玩家加点();
            // the archer's own arrow, shot from its Model above its feet, goes back and hits it
            var 弓 = Place<EnemyAI_狼弓手>("狼弓手", 5);
            弓._Data._Curr生命 = 弓._Data._MaxHP = 1000;
            Keyboard.current.Press(Key.U);
            RunUntil(() => (arrow = Object.FindObjectOfType<C_弹道_弓箭>()) != null, 6);
            // A positive x velocity shows that the arrow has turned back toward the archer on the
            // right.
            RunUntil(() => arrow.GetComponent<Rigidbody2D>().velocity.x > 0, 1);
            Assert.Equal((1, 3 * 弓._Data._Atk), (arrow._阵营, arrow._伤害));
            RunUntil(() => 弓._Data._Curr生命 < 1000, 1);
            // Tripled damage is taken once. For example, 20 attack leaves 1000 − 60 = 940.
            Assert.Equal(1000 - 3 * 弓._Data._Atk, 弓._Data._Curr生命);
            Assert.Equal(hp, D._Curr生命);
            Keyboard.current.Release(Key.U);
            NoExceptions();
        }

        [Fact]
        public void Short_stamina_refuses_a_roll_with_力竭_and_a_light_press_swings_with_the_力竭_numbers()
        {
            Enter();
            var tips = Object.FindObjectOfType<UI_InGame_Main_状态提示>();
            // A stamina of 1 is too little for a roll, so the roll is refused with a tip and the
            // "错误" sound.
            D._Curr气力 = 1;
            Tap(Key.L);
            Assert.Equal(Player_StateName_Type.正常移动, State);
            Assert.Equal("气力不足!", tips._Text_Tips.text);
            Assert.Equal("错误", AudioManager.Instance._AudioS_SFX.OneShots[^1].name);

            // The tip is cleared so the next assertion proves the light press sets it again.
            tips._Text_Tips.text = "";
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.轻棍1, State);
            Assert.Equal("气力不足!", tips._Text_Tips.text);
            // This swing's damage uses entry 1001, while the ordinary first swing's stamina check
            // read entry 1002.
            Assert.Equal(D._攻击力 * MyDataManager.F_Get_Player_招式系数(1001)._伤害系数, P.GetComponent<PlayerMono组件>()._C_攻击判断._伤害, 2);
            NoExceptions();
        }

        [Fact]
        public void A_heavy_press_after_a_light_hit_spends_a_bean_on_破棍式_and_a_second_one_that_lands_goes_on_to_斩棍式()
        {
            Enter(s => s._Player等级 = 5);
            var 狼 = Place<EnemyAI_狼剑客>("狼剑客", 2);
            狼._Data._Curr生命 = 狼._Data._MaxHP = 10000;
            狼.F_定身(60);
            // Two beans are set directly, so each heavy follow-up should spend exactly one.
            D._Curr豆子 = 2;
            Tap(Key.J);
            Tap(Key.K);
            Until(Player_StateName_Type.破棍式, 1);
            Assert.Equal(1, D._Curr豆子);
            Tap(Key.K);
            Until(Player_StateName_Type.斩棍式, 1);
            Assert.Equal(0, D._Curr豆子);
            Assert.True(狼._Data._Curr生命 < 10000);
            Until(Player_StateName_Type.正常移动, 2);
            NoExceptions();
        }

        [Fact]
        public void Jump_then_light_is_跳跃重击_on_its_own_layer_and_a_drink_heals_from_the_gourd()
        {
            Enter();
            var mono = P.GetComponent<PlayerMono组件>();
            Tap(Key.Space);
            Assert.Equal(Player_StateName_Type.跳跃, State);
            Assert.True(D._Is腾空);
            Tap(Key.J);
            Assert.Equal(Player_StateName_Type.跳跃重击, State);
            // During 跳跃重击 the attack trigger sits on layer 17, and it must return to layer 7 once
            // movement is normal again.
            Assert.Equal(17, mono._GO_CO_攻击判断触发器.layer);
            Until(Player_StateName_Type.正常移动, 2);
            Assert.Equal(7, mono._GO_CO_攻击判断触发器.layer);

            D._Curr生命 -= 200;
            float hp = D._Curr生命;
            int 酒 = D._Curr酒;
            Tap(Key.R);
            Assert.Equal(Player_StateName_Type.喝酒, State);
            Until(Player_StateName_Type.正常移动, 3);
            Assert.Equal(酒 - 1, D._Curr酒);
            // A drink adds _Max生命 × _葫芦_恢复. For example, 1000 × 0.3 adds 300, and one unit of
            // _Curr酒 is used.
            Assert.Equal(hp + D._Max生命 * D._葫芦_恢复, D._Curr生命, 1);
            NoExceptions();
        }

        [Fact]
        public void A_firecracker_bursting_in_hand_throws_the_player_back_from_it_and_a_killing_blow_turns_the_player_to_the_attacker()
        {
            Enter();
            P.F_SetPos(Pos + new Vector2(-4, 0));
            var prefab = (GameObject)AssetLoader.Load("Assets/_03_Prefabs/Boss/年兽_爆竹.prefab", typeof(GameObject));
            // The firecracker is placed 1 unit to the left, and the player is forced to face it.
            Object.Instantiate(prefab, (Vector3)(Pos + new Vector2(-1, 0)), Quaternion.identity);
            P.F_玩家转向_强制(-1);
            Run(0.2f);
            Tap(Key.E);
            Assert.Equal(Player_StateName_Type.爆竹, State);
            float x = Pos.x;
            Until(Player_StateName_Type.受击, 10);
            Run(0.1f);
            // The burst must push the player more than 0.5 units to the right while the player
            // still faces left.
            Assert.True(Pos.x > x + 0.5f && !D._朝向右边, $"{x} -> {Pos.x}");

            Until(Player_StateName_Type.正常移动, 2);
            D._Curr生命 = 1;
            var hit = Hitbox(50);
            // With health at 1, a trigger 2 units to the right is lethal. The player must end
            // facing right, toward it, while moving left.
            hit.transform.position = Pos + new Vector2(2, 0);
            hit.SetActive(true);
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.死亡, State);
            Assert.True(D._朝向右边 && P.GetComponent<Rigidbody2D>().velocity.x < 0);
            NoExceptions();
        }
    }
}
