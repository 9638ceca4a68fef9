/*
 * Plays each minigame map through the game's own door loading and checks its win or fail rule.
 * EnterMap starts a new game and takes a door to the map's point 0, waiting for play each time.
 * Tests then move the player with F_SetPos, press keys or edit component fields, and check the
 * player's FSM state, the save data and the map ID the game moves to. Several tests leave through
 * a door trigger and wait for the target map.
 */
using System.Linq;
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>The minigame maps through the game's own map loading: each one's win or fail rule.</summary>
    public class MinigameTests : GameTest
    {
        static int MapID => MapManager.Instance.F_得到当前地图()._MapID;
        /// <summary>
        /// The save data object that the minigames write their results into.
        /// </summary>
        static PlayerItemDataInfo Save => MyDataManager.Instance._Data_SL;

        static void InPlay() => RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 5);

        /// <summary>A new game, then to the map's point 0, as a door into it does.</summary>
        void EnterMap(int mapID)
        {
            Boot();
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            InPlay();
            // A door switch ends play again, so InPlay is waited on once more after the map ID
            // matches.
            UI.F_通过传送区域切换场景(mapID, 0);
            RunUntil(() => MapManager.Instance.F_得到当前地图()?._MapID == mapID, 5);
            InPlay();
            Run(0.1f);
        }

        [Fact]
        public void 划龙舟_reaching_the_far_bank_saves_成功划船_and_lands_at_水帘洞()
        {
            EnterMap(641);
            // Completing this dialogue puts the player into the boat state, checked next.
            MyDataManager.Instance.F_完成对话((int)Enum_对话.进入老猴子划船小游戏);
            Assert.Equal(Player_StateName_Type.马楼划龙舟, P._FSM.currStateName);
            Assert.False(Save._成功划船);

            // x = 400 is past the far bank; reaching it switches to 604 and sets 成功划船.
            P.F_SetPos(new Vector2(400, 7.5f));
            RunUntil(() => MapID == 604, 5);
            InPlay();
            Assert.True(Save._成功划船);
            Assert.Equal(Player_StateName_Type.正常移动, P._FSM.currStateName);
            NoExceptions();
        }

        static void PressE()
        {
            Keyboard.current.Press(Key.E);
            Run(0.05f);
            Keyboard.current.Release(Key.E);
            Run(0.05f);
        }

        [Fact]
        public void 马楼跳跳跳_the_entrance_mounts_the_player_and_running_out_of_the_exit_gives_one_大圣碎片()
        {
            EnterMap(640);
            // On 640 the player starts in the 下地狱100层 state, and only the entrance at x = -12
            // switches it to 马楼跳跳跳.
            Assert.Equal(Player_StateName_Type.下地狱100层, P._FSM.currStateName);
            MyDataManager.Instance.F_完成对话((int)Enum_对话.凤翅将军_小游戏前对话);
            P.F_SetPos(new Vector2(-12, -4.5f));
            Run(0.2f);
            Assert.Equal(Player_StateName_Type.马楼跳跳跳, P._FSM.currStateName);

            // At the exit (x = 198) a dialogue opens and the state reverts; after 1 s an E press
            // gives item 6001 and marks chest 64001 opened.
            P.F_SetPos(new Vector2(198, -4.5f));
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面, 3);
            Assert.Equal(Player_StateName_Type.下地狱100层, P._FSM.currStateName);
            Run(1f);
            PressE();
            RunUntil(() => Save._道具_6001 == 1, 3);
            Assert.True(MyDataManager.Instance.F_判断宝箱已开启_旧(64001));
            NoExceptions();
        }

        [Fact]
        public void 马楼跳跳跳_after_25_deaths_in_the_pits_the_finish_door_and_bounds_move_70_closer()
        {
            EnterMap(640);
            var 跳跳跳 = Object.FindObjectOfType<C_马楼跳跳跳>();
            var 死亡区域 = 跳跳跳._死亡区域.transform.position;
            // Each loop resets the player, drops it in the death zone, checks it died and moves it
            // back, 25 deaths in all.
            for (int i = 0; i < 25; i++)
            {
                P.F_重置状态();
                P.F_SetPos(死亡区域);
                Run(0.05f);
                Assert.True(P.F_玩家已经死亡());
                P.F_SetPos(new Vector2(-20, -4.5f));
                Run(0.05f);
            }
            UI.F_通过传送区域切换场景(603, 2);
            RunUntil(() => MapID == 603, 5);
            // The positions are read from the same 跳跳跳 reference after the move to 603.
            Assert.Equal(130f, 跳跳跳._Tsf_终点.position.x, 3);
            Assert.Equal(160f, 跳跳跳._Tsf_传送点.position.x, 3);
            Assert.Equal(170f, 跳跳跳._Tsf_右边界.position.x, 3);
        }

        [Fact]
        public void 下地狱100层_the_camera_scrolls_down_to_the_floor_after_the_last_platform_and_the_floor_gives_it_back()
        {
            EnterMap(642);
            var 下地狱 = Object.FindObjectOfType<C_是马楼就下地狱100层>();
            // Platform count range 0 to 1, then re-entering 642 so the map is built again with it.
            下地狱._随机刷新平台数量 = new Vector2Int(0, 1);
            UI.F_通过传送区域切换场景(642, 0);
            Run(0.5f);
            InPlay();
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.下地狱100层, P._FSM.currStateName);

            var cam = CameraController.Instance._Camera.transform;
            var 底部 = 下地狱._是马楼就下地狱100层_底部;
            P.F_SetPos(new Vector2(0, -0.5f));
            // Once the camera passes -6.05 it is under outside control; 0.5 s more moves it 1.75
            // down, 3.5 units a second, to one decimal.
            RunUntil(() => cam.position.y < -6.05f, 6);
            Assert.True(CameraController.Instance._由外部控制中);
            float y = cam.position.y;
            Run(0.5f);
            Assert.Equal(y - 1.75f, cam.position.y, 1);
            // At most 1200 frames (20 s) hold the player at the camera's height until the lower
            // death zone is gone.
            for (int i = 0; i < 60 * 20 && Object.FindObjectOfType<C_是马楼就下地狱100层_死亡区域_下>(); i++)
            {
                P.F_SetPos(new Vector2(0, cam.position.y));
                PlayerLoop.Frame(1f / 60f);
            }
            Assert.True(底部.gameObject.activeSelf, "the floor is out and the lower zone put away");

            // Standing on the floor gives the camera back; 8 units right and 1.5 up reaches the
            // door to 603.
            P.F_SetPos((Vector2)底部.transform.position + new Vector2(0, 1));
            Run(0.2f);
            Assert.False(CameraController.Instance._由外部控制中);
            P.F_SetPos((Vector2)底部.transform.position + new Vector2(8, 1.5f));
            RunUntil(() => MapID == 603, 5);
            NoExceptions();
        }

        [Fact]
        public void 滑沙_the_entrance_starts_the_slide_an_obstacle_hits_once_for_20_and_the_exit_ends_it()
        {
            EnterMap(240);
            P.F_SetPos(new Vector2(-3, -1.5f));
            Run(0.1f);
            Assert.Equal(Player_StateName_Type.划沙, P._FSM.currStateName);

            float hp = P._Data._Curr生命;
            var 障碍 = GameObject.Find("滑沙_障碍物_1");
            P.F_SetPos(障碍.transform.position);
            Run(0.2f);
            // Exactly 20 lost in 0.2 s and the obstacle put away shows it hit only once.
            Assert.Equal(hp - 20, P._Data._Curr生命);
            Assert.False(障碍.activeSelf);

            // Two steps, to 160 and then 165, cross the exit.
            P.F_SetPos(new Vector2(160, -19.3f));
            Run(0.1f);
            P.F_SetPos(new Vector2(165, -19.3f));
            Run(0.1f);
            Assert.NotEqual(Player_StateName_Type.划沙, P._FSM.currStateName);
            NoExceptions();
        }

        [Fact]
        public void 滑沙_left_mid_jump_the_exit_holds_the_player_until_door_1()
        {
            EnterMap(240);
            // Map enemies are switched off so the slide runs uninterrupted to x > 135.
            foreach (Transform o in Map.transform.Find("EnemyList")) o.gameObject.SetActive(false);
            P.F_SetPos(new Vector2(-3, -1.5f));
            RunUntil(() => P.transform.position.x > 135, 15);
            Hold(Key.Space, 0.05f);
            RunUntil(() => P._FSM.currStateName != Player_StateName_Type.划沙, 5);
            // The slide ended with the player still in the air.
            Assert.True(P.transform.position.y > -14.5f);
            // W, A and S held 1.5 s each keep the player on 240 near the exit; only D leads to
            // door 1 and map 201.
            foreach (var k in new[] { Key.W, Key.A, Key.S }) Hold(k, 1.5f);
            Assert.Equal(240, MapID);
            Assert.InRange(P.transform.position.x, 158, 186);
            Keyboard.current.Press(Key.D);
            RunUntil(() => MapID == 201, 5);
            Keyboard.current.Release(Key.D);
            NoExceptions();
        }

        [Fact]
        public void 火焰山滚石_定身术_stops_the_boulder_and_the_far_door_unlocks_大铁球_which_hides_it_after()
        {
            EnterMap(540);
            GameManager.Instance.F_解锁_定身术();
            var 滚石 = Object.FindObjectOfType<C_火焰山滚石_Test1>();
            Run(1f);
            // Three units above the boulder, then 定身术; 1 s later the boulder must not have moved.
            P.F_SetPos((Vector2)滚石.transform.position + new Vector2(0, 3));
            Run(0.1f);
            P.F_定身术();
            Run(0.5f);
            Assert.True(滚石._Is被定);
            Vector2 at = 滚石.transform.position;
            Run(1f);
            Assert.Equal(at, (Vector2)滚石.transform.position);

            // x = 88 is the far door to 501, which unlocks spirit 1013; on return the boulder is
            // hidden.
            P.F_SetPos(new Vector2(88, -1.5f));
            RunUntil(() => MapID == 501, 5);
            Assert.True(MyDataManager.Instance.F_判断精魄是否已经解锁(1013));
            UI.F_通过传送区域切换场景(540, 0);
            RunUntil(() => MapID == 540, 5);
            Assert.False(滚石.gameObject.activeInHierarchy);
            NoExceptions();
        }

        [Fact]
        public void A_下地狱_spike_platform_hits_a_player_standing_on_it_once_per_tick_not_ever_more()
        {
            EnterMap(101);
            var prefab = (GameObject)AssetLoader.Load("Assets/_03_Prefabs/Map/Minigame/下地狱_尖刺平台.prefab", typeof(GameObject));
            // The spike platform is spawned half a unit under the player.
            var 尖刺 = Object.Instantiate(prefab, (Vector2)P.transform.position + new Vector2(0, -0.5f), Quaternion.identity).GetComponent<C_平台_尖刺平台>();
            int hits = 0;
            Run(0.01f);
            尖刺._C_攻击判断._攻击命中回调 += () => hits++;
            Run(2.05f);
            // Five hits in 2.05 s counts ticks; a hit every frame would give far more.
            Assert.Equal(5, hits);
        }

        [Fact]
        public void 打飞机_after_飞机大战时长_the_player_is_held_still_the_bats_fall_and_the_door_sends_it_back_to_304()
        {
            EnterMap(340);
            var 打飞机 = Object.FindObjectOfType<C_打飞机>();
            var 青蝠 = Object.FindObjectsOfType<EnemyAI_青蝠_飞机>();
            Assert.Equal(Player_StateName_Type.打飞机, P._FSM.currStateName);
            Assert.Equal(3, 青蝠.Length);
            // The timer starts between 59 and 60 s, and the exit is hidden.
            Assert.InRange(打飞机._剩余时间, 59, 60);
            Assert.False(打飞机._出口.activeSelf);

            // With 0.1 s left, the end holds the player still within 1 s, kills the bats and shows
            // the exit, which sends the player back to 304.
            打飞机._剩余时间 = 0.1f;
            RunUntil(() => P._静止玩家, 1);
            Assert.All(青蝠, b => Assert.Equal(EnemyStateName_Type.死亡, b._FSM.currStateName));
            Assert.True(打飞机._出口.activeSelf);
            RunUntil(() => MapID == 304, 5);
            InPlay();
            Assert.Equal(Player_StateName_Type.正常移动, P._FSM.currStateName);
            Assert.False(P._静止玩家);

            // Back in after the fallen bats are gone: new bats, the door hidden again.
            Run(6f);
            UI.F_通过传送区域切换场景(340, 0);
            RunUntil(() => MapID == 340, 5);
            InPlay();
            Assert.Equal(3, Object.FindObjectsOfType<EnemyAI_青蝠_飞机>().Count(b => b._FSM.currStateName != EnemyStateName_Type.死亡));
            Assert.False(打飞机._出口.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void 打飞机_棍花_blocks_an_arrow_for_25_stamina_and_no_health()
        {
            EnterMap(340);
            // Holding U starts 棍花, which sets the ranged immunity flag.
            Keyboard.current.Press(Key.U);
            Run(0.1f);
            Assert.True(P._Data._Is免疫远程);
            var 弓箭 = Object.FindObjectOfType<EnemyAI_青蝠_飞机>()._Data._Mono组件._弓箭Prefab;
            Object.Instantiate(弓箭, P.transform.position, Quaternion.identity).F_Init(Vector2.left, 20);
            float hp = P._Data._Curr生命, 气力 = P._Data._Curr气力;
            PlayerLoop.Frame(1f / 60f);
            Assert.Equal(hp, P._Data._Curr生命);
            // the block's 25 and a frame of spin at five times the move's stamina cost
            Assert.Equal(25 + MyDataManager.F_Get_Player_招式系数(1010)._气力消耗 * 5 / 60f, 气力 - P._Data._Curr气力, 2);
        }
    }
}
