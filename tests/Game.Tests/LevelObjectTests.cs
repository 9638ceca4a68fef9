/*
 * Plays level objects through a new game: chests, meditation points, bells and doors, portals
 * gated by save values, a boss generator with its chest and cloud, walls that hold the camera,
 * fireball rain and fading scenery. LevelTest holds the shared steps. NewGame boots and starts a
 * fresh save, Go travels with F_上香 and waits until play, At places the player, and Open and Talk
 * press keys until a tip or dialogue closes. Most tests change the save and then Go to the same
 * map again, so the assertions see what a fresh load makes of the save.
 */
using System;
using BELTELIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>A new game, then maps reached through the game's own 上香 travel, and the player set beside an object.</summary>
    public abstract class LevelTest : GameTest
    {
        /// <summary>
        /// Both read live singletons, so each call reflects the current save and player position.
        /// </summary>
        protected static PlayerItemDataInfo Save => MyDataManager.Instance._Data_SL;
        protected static Vector2 Pos => P.transform.position;

        /// <summary>
        /// Play counts as ready only when the UI is in the play state and GameManager._CanPlay is
        /// true. The limit is 6.
        /// </summary>
        protected static void InPlay() => RunUntil(() => UI._当前状态_只读 == Enum_UIState.游戏主界面 && GameManager._CanPlay, 6);

        /// <summary>The bosses of the maps travelled through are beaten already.</summary>
        protected static void AllBeaten() => Save._List_Boss已击败.AddRange((int[])Enum.GetValues(typeof(Enum_Enemy)));
        /// <summary>Puts the map's grunts away as a map change hides them.</summary>
        protected static void NoGrunts() { foreach (var e in Map.transform.Find("EnemyList").GetComponentsInChildren<EnemyAI_Base>()) ((IEnemy)e).F_隐藏(); }
        /// <summary>
        /// edit runs only once the starting map is already playable.
        /// </summary>
        protected void NewGame(Action edit = null)
        {
            Boot();
            Click("Btn_载入游戏");
            Click("Btn_新的轮回");
            InPlay();
            edit?.Invoke();
        }
        /// <summary>Travels as the cloud does (上香 at that map) and waits until it is playable.</summary>
        protected static void Go(int map)
        {
            // The short run lets the travel begin before InPlay, which would otherwise pass at
            // once on the old map that is still playable.
            GameManager.Instance.F_上香(map, false);
            Run(0.1f);
            InPlay();
            Assert.Equal(map, Map._MapID);
        }
        protected static T Obj<T>(string path) where T : Component => Map.transform.Find(path).GetComponent<T>();
        /// <summary>
        /// y defaults to -2.5. The 0.2 run lets the player settle and lets any trigger at the new
        /// spot react.
        /// </summary>
        protected static void At(float x, float y = -2.5f)
        {
            P.F_SetPos(new Vector2(x, y));
            Run(0.2f);
        }
        /// <summary>Interacts, then closes the got-item tip that pauses the game.</summary>
        protected static void Open()
        {
            // The 1.2 run gives the item tip time to appear. Enter then closes it, and InPlay
            // waits for play to resume.
            Hold(Key.E, 0.05f);
            Run(1.2f);
            Hold(Key.Enter, 0.05f);
            InPlay();
        }
        /// <summary>Presses a key until the dialogue panel has closed; returns the dialogue ID that was shown.</summary>
        protected static int Talk()
        {
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.对话界面, 3);
            // The ID is read before the presses, so the value returned is the one the dialogue
            // opened with. Up to 20 Enter presses advance it until the state leaves the dialogue.
            int id = UI._Data._下一个对话ID;
            for (int i = 0; i < 20 && UI._当前状态_只读 == Enum_UIState.对话界面; i++) Hold(Key.Enter, 0.05f);
            InPlay();
            return id;
        }
    }

    public class LevelObjectTests : LevelTest
    {
        [Fact]
        public void A_chest_gives_its_item_once_and_stays_open_on_the_next_visit_a_meditation_point_pays_once()
        {
            NewGame();
            Go(103);
            // The chest near (8, -4) is opened twice, and the second Open must not add another
            // 102. After 103 is reloaded, chest 10301 must be recorded open and drawn with its
            // open sprite.
            var chest = Obj<C_宝箱>("EnemyList/宝箱_1");
            At(8, -4);
            Open();
            Assert.Equal(1, Save._道具_102);
            Assert.True(Save._Player_BuffInfo_永久._攻击力 > 0);
            Open();
            Assert.Equal(1, Save._道具_102);
            Go(103);
            Assert.True(MyDataManager.Instance.F_判断宝箱已开启_新(10301));
            Assert.Equal(chest._宝箱开.name, chest._SR.sprite.name);

            Go(102);
            // The meditation point at (-12, -3) must raise the level by one on the first E and not
            // on the second.
            At(-12, -3);
            int level = P._Data._Curr等级;
            Hold(Key.E, 0.05f);
            Run(3);
            Assert.Equal(level + 1, P._Data._Curr等级);
            At(-12, -3);
            Hold(Key.E, 0.05f);
            Run(3);
            Assert.Equal(level + 1, P._Data._Curr等级);
            NoExceptions();
        }
        [Fact]
        public void Swings_ring_the_three_bells_which_open_the_禅院_door_and_break_a_jar()
        {
            NewGame(AllBeaten);
            Go(106);
            Assert.True(Map.transform.Find("旧观音禅院_门/门碰撞").gameObject.activeSelf);
            // The bells sit at -10, 0 and 10, and the player stands 1.5 left of each one before a
            // J swing. All three flags in _钟1 must then be set.
            foreach (float x in new[] { -10f, 0f, 10f })
            {
                At(x - 1.5f, -3);
                Hold(Key.J, 0.05f);
                Run(0.5f);
            }
            Assert.Equal(new[] { true, true, true }, Save._钟1);
            // Reloading 106 is what turns the door collider off. Walking right from 20 then leads
            // into 107.
            Go(106);
            Assert.False(Map.transform.Find("旧观音禅院_门/门碰撞").gameObject.activeSelf);
            At(20, -2.5f);
            Hold(Key.D, 1.5f);
            InPlay();
            Assert.Equal(107, Map._MapID);

            Go(102);
            // A J swing beside the jar must kill it, and it is expected hidden after 4.
            var jar = Obj<Enemy_罐子1>("EnemyList/罐子_1");
            At(2.5f, -4);
            Hold(Key.J, 0.05f);
            Run(4);
            Assert.True(jar._Is死亡);
            Assert.False(jar.gameObject.activeSelf);
            NoExceptions();
        }
        [Fact]
        public void The_周目_door_opens_from_the_second_run_the_水帘洞_portal_from_four_6001_and_leads_by_the_boat_race_the_小雷音寺_door_leads_in()
        {
            NewGame(AllBeaten);
            Go(105);
            // On the first run, standing at the 105 door at (0, 1) keeps the map. With 周目 set to 2
            // and the map reloaded, the same spot leads to 110.
            At(0, 1);
            Run(0.5f);
            Assert.Equal(105, Map._MapID);
            At(0);
            Save._周目 = 2;
            Go(105);
            At(0, 1);
            InPlay();
            Assert.Equal(110, Map._MapID);

            // At 604 the portal is off and a dialogue refuses entry. With four 6001 the spot at 24
            // leads to 603, and once _成功划船 is set it leads to 605 instead.
            Go(604);
            At(20, -1.5f);
            Assert.Equal((int)Enum_对话.水帘洞前无法进入, Talk());
            Assert.False(Map.transform.Find("水帘洞/传送门").gameObject.activeSelf);
            Save._道具_6001 = 4;
            Go(604);
            At(24, -1.5f);
            InPlay();
            Assert.Equal(603, Map._MapID);
            Save._成功划船 = true;
            Go(604);
            At(24, -1.5f);
            InPlay();
            Assert.Equal(605, Map._MapID);

            // The 302 door at (0, 1) is expected to lead straight to 303.
            Go(302);
            At(0, 1);
            InPlay();
            Assert.Equal(303, Map._MapID);
            NoExceptions();
        }
        /// <summary>The least a boss is to its generator: it raises the death events.</summary>
        class TestBoss : MonoBehaviour, IBoss
        {
            /// <summary>
            /// _开启Boss死亡UI is a plain property. The two 消失后 events drop every handler, so only
            /// _Boss死亡 and _Boss死亡_带位置 ever reach subscribers.
            /// </summary>
            public bool _开启Boss死亡UI { get; set; }
            public event Action _Boss死亡;
            public event Action<Vector2> _Boss死亡_带位置;
            public event Action _Boss死亡_消失后 { add { } remove { } }
            public event Action<Vector2> _Boss死亡_带位置_消失后 { add { } remove { } }
            public void F_隐藏() { }
            public void F_显示() { }
            public void F_重置() { }
            /// <summary>
            /// Records 广智 as beaten in the save before raising the events, so handlers already see
            /// the boss as beaten. Both events are invoked directly, so Die needs a handler on
            /// each.
            /// </summary>
            public void Die()
            {
                MyDataManager.Instance.F_击败Boss((int)Enum_Enemy.广智);
                _Boss死亡();
                _Boss死亡_带位置(transform.position);
            }
        }

        /// <summary>
        /// Instantiates a part prefab from Assets/_03_Prefabs/Map/Parts at the given position and
        /// returns its component T.
        /// </summary>
        static T Load<T>(string part, Vector2 at) where T : Component =>
            UnityEngine.Object.Instantiate((GameObject)AssetLoader.Load($"Assets/_03_Prefabs/Map/Parts/{part}.prefab", typeof(GameObject)), at, Quaternion.identity).GetComponent<T>();

        [Fact]
        public void A_beaten_boss_drops_its_chest_and_lands_the_cloud_whose_dialogue_unlocks_the_taxi_that_flies_to_a_chosen_map()
        {
            NewGame();
            // The generator is built by hand. The boss template stays inactive so only the copy
            // made by Init runs. The chest is set to follow the generator's position, and both
            // chest and cloud must stay hidden until the boss dies.
            var gen = new GameObject("Boss生成器").AddComponent<C_Boss生成器>();
            gen.transform.position = new Vector3(10, -3);
            gen._BossName = Enum_Enemy.广智;
            gen._BossPrefab = new GameObject("Boss", typeof(TestBoss));
            gen._BossPrefab.SetActive(false);
            gen._传送区域_筋斗云_Boss = Load<C_传送区域_筋斗云_Boss>("筋斗云_Boss", new Vector2(-10, -4));
            gen._C_宝箱_Boss = Load<C_宝箱>("宝箱", new Vector2(0, -4));
            gen._C_宝箱_Boss._BossName = Enum_Enemy.广智;
            gen._C_宝箱_Boss._需要同步位置 = true;
            gen._C_宝箱_Boss._物品ID = 102;
            gen.Init();
            Run(0.1f);
            Assert.False(gen._C_宝箱_Boss.gameObject.activeSelf);
            Assert.False(gen._传送区域_筋斗云_Boss.gameObject.activeSelf);

            // FindObjectsOfType with true also returns inactive objects, so the inactive template
            // is skipped by comparing each match against _BossPrefab.
            Array.Find(UnityEngine.Object.FindObjectsOfType<TestBoss>(true), t => t.gameObject != gen._BossPrefab).Die();
            Run(0.1f);
            // The chest was loaded at (0, -4) but is opened at (10, -3), the generator's position,
            // because _需要同步位置 is expected to move it there.
            At(10, -3);
            Open();
            Assert.Equal(1, Save._道具_102);

            // At the cloud (-10, -4), its dialogue must unlock the taxi, and a map change to 201
            // then follows without input.
            At(-10, -4);
            Run(2f);
            Assert.Equal((int)Enum_对话.筋斗云_黑风山, Talk());
            Assert.True(Save._解锁_出租云);
            RunUntil(() => UI._当前状态_只读 == Enum_UIState.切换地图, 2);
            InPlay();
            Assert.Equal(201, Map._MapID);

            // At -6 on 201, C and then E are expected to open the world map, which stops play
            // until a map is chosen.
            At(-6);
            Hold(Key.C, 0.05f);
            Run(3);
            Hold(Key.E, 0.05f);
            Run(0.5f);
            Assert.False(GameManager._CanPlay);
            Click("Btn_大地图_1");
            Run(0.3f);
            // The small-map button number is the position of 104 among the _List_所有上香的地图ID entries
            // with m / 100 equal to 1, plus one. With 101, 102, 104 and 201, the filtered list is
            // 101, 102, 104, so 104 is at index 2 and the button is Btn_小地图_3. The button is
            // clicked twice before travel starts.
            string b = "Btn_小地图_" + (Save._List_所有上香的地图ID.FindAll(m => m / 100 == 1).IndexOf(104) + 1);
            Click(b);
            Click(b);
            InPlay();
            Assert.Equal(104, Map._MapID);
            NoExceptions();
        }
        [Fact]
        public void The_新春_chest_opens_its_link()
        {
            NewGame(AllBeaten);
            Go(109);
            At(8, -4);
            Hold(Key.E, 0.05f);
            // Pressing E at the chest must open a web address beginning with https.
            Assert.Contains(Application.OpenedURLs, u => u.StartsWith("https://"));
            NoExceptions();
        }
        [Fact]
        public void The_fifth_6001_gives_the_大圣_outfit_with_its_dialogue_and_hides_the_金箍棒_the_血池_opens_with_石之厉_after_虎先锋()
        {
            NewGame(AllBeaten);
            // Four 6001 are set, so the item at (8, -4) on 605 is the fifth. It must unlock and
            // equip outfit 4002 with its dialogue, and after a reload the 金箍棒 object is hidden.
            Save._道具_6001 = 4;
            Go(605);
            At(8, -4);
            Hold(Key.E, 0.05f);
            Assert.Equal((int)Enum_对话.进入水帘洞后_金箍棒后, Talk());
            Assert.Contains(4002, Save._List_已解锁_套装);
            Assert.Equal(4002, Save._当前使用套装);
            At(0);
            Go(605);
            Assert.False(Map.transform.Find("金箍棒").gameObject.activeSelf);

            Go(204);
            // The 血池 stays shown until 虎先锋 is beaten and 石之厉 is taken at (-4, -4). After that,
            // standing at (20, -3) for 1.5 hides it and opens the cellar entry, and (24, -3) leads
            // to 205.
            At(20, -3);
            Assert.True(Map.transform.Find("卧虎寺_血池地窖/血池").gameObject.activeSelf);
            At(0);
            MyDataManager.Instance.F_击败Boss((int)Enum_Enemy.虎先锋);
            Go(204);
            At(-4, -4);
            Open();
            Assert.True(Save._获得石之厉);
            Go(204);
            At(20, -3);
            Run(1.5f);
            Assert.False(Map.transform.Find("卧虎寺_血池地窖/血池").gameObject.activeSelf);
            Assert.True(Save._地窖入口已开启);
            At(24, -3);
            InPlay();
            Assert.Equal(205, Map._MapID);
            NoExceptions();
        }
        static void Kill(EnemyAI_Boss boss, Enum_Enemy id)
        {
            // One hit deals the boss's whole current life. PressUntil then continues for up to 10
            // until the save records the boss as beaten.
            boss.BeAttack(new AttackInfo { atk_生命 = boss._Data._Curr生命, atk_Pos = P.transform.position });
            PressUntil(() => MyDataManager.Instance.F_判断Boss是否已经击败((int)id), 10);
        }
        /// <summary>
        /// Camera x, compared with the player's x to tell whether the camera is being held.
        /// </summary>
        static float CamX => Camera.main.transform.position.x;

        [Fact]
        public void The_108_二进墙_lets_the_player_in_from_the_left_only_then_holds_the_camera_until_the_boss_dies()
        {
            NewGame();
            Go(108);
            var wall = Obj<C_二进墙>("二进墙");
            Assert.True(wall.gameObject.activeSelf);
            // Walking right from -12 must pass the wall beyond -7.5, but walking back left stops
            // short of it. The camera must stay more than 5 to the right of the player.
            At(-12);
            Hold(Key.D, 1.5f);
            Assert.True(Pos.x > -7.5f, $"through at {Pos.x}");
            Hold(Key.A, 1.5f);
            Run(1.5f);
            Assert.True(Pos.x > -7.5f, $"held at {Pos.x}");
            float held = CamX;
            Assert.True(held > Pos.x + 5, $"camera {held}, player {Pos.x}");

            // Once 浪里个浪 is beaten, the wall must go away and the player can walk back left of -9.
            // The camera must follow to at least 3 left of where it was held, and a reload keeps
            // the wall off.
            Kill(UnityEngine.Object.FindObjectOfType<EnemyAI_大呱呱3>(), Enum_Enemy.浪里个浪);
            RunUntil(() => !wall.gameObject.activeSelf, 6);
            Hold(Key.A, 2f);
            Run(1.5f);
            Assert.True(Pos.x < -9 && CamX < held - 3, $"player {Pos.x}, camera {CamX}");
            Go(108);
            Assert.False(wall.gameObject.activeSelf);
            NoExceptions();
        }
        [Fact]
        public void The_503_fireball_rain_hurts_the_player_and_is_gone_once_五行战车_is_beaten()
        {
            NewGame();
            Go(503);
            var rain = Obj<C_火焰山_天降火球>("EnemyList/天降火球").gameObject;
            var boss = UnityEngine.Object.FindObjectOfType<EnemyAI_红银战车>();
            boss.gameObject.SetActive(false);   // only the rain can hurt now
            NoGrunts();
            At(-10);
            float hp = P._Data._Curr生命;
            RunUntil(() => P._Data._Curr生命 < hp, 12);

            // The boss is reactivated only to be killed. After that the rain must disappear, stay
            // off after a reload, and leave life unchanged over 8 of running.
            boss.gameObject.SetActive(true);
            Kill(boss, Enum_Enemy.五行战车);
            RunUntil(() => !rain.activeSelf, 6);
            Go(503);
            Assert.False(rain.activeSelf);
            hp = P._Data._Curr生命;
            Run(8);
            Assert.Equal(hp, P._Data._Curr生命);
            NoExceptions();
        }
        [Fact]
        public void A_roof_or_a_tree_fades_while_the_player_is_under_it_and_comes_back_when_he_leaves_a_foreground_fades_too()
        {
            NewGame(AllBeaten);
            // The roof is on the starting map, which MapTests shows is 101. At x 20 it is expected
            // at alpha 0.6, and at x 10 back at 1.
            var roof = Obj<SpriteRenderer>("屋檐");
            At(20);
            Run(0.5f);
            Assert.Equal(0.6f, roof.color.a, 2);
            At(10);
            Run(0.5f);
            Assert.Equal(1f, roof.color.a, 2);

            Go(102);
            NoGrunts();
            // On 102 the tree crowns fade to 0.6 under x 22 and return to 1 at x 0. The bamboo
            // foreground is at 0.4 near x 0 and returns to 1 at x -10.
            var crowns = Map.transform.Find("树丛").GetComponentsInChildren<SpriteRenderer>();
            var bamboo = Map.transform.Find("GameSceneController/前景层/前景_竹林/虚化层").GetComponentsInChildren<SpriteRenderer>();
            At(22);
            Run(0.5f);
            Assert.All(crowns, sr => Assert.Equal(0.6f, sr.color.a, 2));
            At(0);
            Run(0.5f);
            Assert.All(crowns, sr => Assert.Equal(1f, sr.color.a, 2));
            Assert.All(bamboo, sr => Assert.Equal(0.4f, sr.color.a, 2));
            At(-10);
            Run(0.5f);
            Assert.All(bamboo, sr => Assert.Equal(1f, sr.color.a, 2));
            NoExceptions();
        }
    }
}
