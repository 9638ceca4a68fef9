/*
 * Tests MyDataManager with no scene. The constructor calls Init and loads the player and level
 * SOData assets through Addressables. It also subscribes to 修行点 change events, adding each new
 * value to _points so tests can read the latest one with _points[^1]. A test then changes records,
 * saves, restarts and checks what each reset keeps.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace Game.Tests
{
    /// <summary>MyDataManager: the save, the resets, the talent rules and the records, on the game's data assets.</summary>
    public class DataTests : EngineTest
    {
        const string SO = "Assets/_05_Data/Resources_moved/SOData/";
        readonly MyDataManager _mdm;
        readonly List<int> _points = new List<int>();

        public DataTests()
        {
            _mdm = MyDataManager.Instance;
            _mdm.Init();
            var h1 = Addressables.LoadAssetAsync<SOData_Player>(SO + "SOData_Player.asset");
            var h2 = Addressables.LoadAssetAsync<SOData_PlayerLevel>(SO + "SOData_PlayerLevel.asset");
            // Running 0.1 s lets both load handles finish before Result is read.
            Run(0.1f);
            _mdm._SOData_Player = h1.Result;
            _mdm._SOData_PlayerLevel = h2.Result;
            // Every change event appends its current value, so the list shows each step.
            BELTELIO_EventManager.Instance.Subscribe(EventArgs_Player_修行点_Change._EventID, a => _points.Add(((EventArgs_Player_修行点_Change)a)._当前Val));
        }

        [Fact]
        public void A_save_comes_back_after_a_restart_and_the_resets_keep_what_they_should()
        {
            _mdm._Data_SL._解锁_定身术 = true;
            _mdm.F_上香(203);
            _mdm.F_击败Boss(7);
            _mdm.F_打开宝箱_旧(11);
            _mdm.F_打开宝箱_新(12);
            _mdm.F_保存空降宝箱位置(5, new Vector2(3, 4));
            _mdm._已三连 = 1.2f;
            // The save is written before Restart; the new instance after Init must load these
            // values back.
            _mdm.F_保存数据();

            Restart();
            var again = MyDataManager.Instance;
            again.Init();
            Assert.NotSame(_mdm, again);
            Assert.Equal(203, again._Data_SL._上香地图ID);
            Assert.True(again._Data_SL._解锁_定身术);
            Assert.True(again.F_TryGet空降宝箱位置(5, out var pos) && pos == new Vector2(3, 4));
            Assert.Equal(1.2f, again._已三连);

            // The 再入轮回 reset moves to 周目 2, clears the map, the boss kills and the new-style
            // chests, and keeps the old-style chest and 定身术.
            again.F_重置数据_再入轮回();
            Assert.Equal(2, again._Data_SL._周目);
            Assert.Equal(-1, again._Data_SL._上香地图ID);
            Assert.False(again.F_判断Boss是否已经击败(7));
            Assert.True(again.F_判断宝箱已开启_旧(11));
            Assert.False(again.F_判断宝箱已开启_新(12));
            Assert.True(again._Data_SL._解锁_定身术);

            // F_重置数据 on the new instance uses the SOData assets, so they are copied from the first
            // instance first. The full reset returns to 周目 1 and clears 定身术.
            again._SOData_Player = _mdm._SOData_Player;
            again._SOData_PlayerLevel = _mdm._SOData_PlayerLevel;
            again.F_重置数据();
            Assert.Equal(1, again._Data_SL._周目);
            Assert.False(again._Data_SL._解锁_定身术);
        }

        [Fact]
        public void Talent_points_come_from_levels_and_buy_buff_levels_up_to_the_cap()
        {
            _mdm.F_开始游戏_计算玩家加点();
            _mdm._玩家等级 = 2;
            // With level 2, the points come to 2.
            Assert.Equal(2, _points[^1]);
            // Each add to 1100 spends one point: 2 → 1 → 0. A third add is refused and reports
            // canOn false, so 1100 holds 2.
            Assert.True(_mdm.F_添加BtnID点数(1100, out _));
            Assert.Equal(1, _points[^1]);
            Assert.Equal(1101, _mdm.F_Get_PlayerLevel_Buff(1100)._BuffID);
            Assert.True(_mdm.F_判断该BtnID是否满级(1100));
            Assert.True(_mdm.F_添加BtnID点数(1100, out _));
            Assert.False(_mdm.F_添加BtnID点数(1100, out bool canOn));
            Assert.False(canOn);
            Assert.Equal(2, _mdm.F_Get_BtnID_加点点数(1100));
            Assert.Equal(0, _points[^1]);

            // Points spent do not change the buff value until F_开始游戏_计算玩家加点 runs again; it then
            // reads 4 for 1101.
            Assert.Equal(0, _mdm.F_Get_PlayerLevel_BuffVal(1101));   // applied when the panel closes
            _mdm.F_开始游戏_计算玩家加点();
            Assert.Equal(4, _mdm.F_Get_PlayerLevel_BuffVal(1101));
            Assert.Equal(0, _mdm.F_Get_PlayerLevel_BuffVal(1001));

            // At level 10 there are 10 points. Adding one more to 1100 brings it to 3 and leaves
            // 7, and 1100 no longer reads as full.
            _mdm._玩家等级 = 10;
            for (int i = 0; i < 3; i++) _mdm.F_添加BtnID点数(1100, out _);
            Assert.Equal(3, _mdm.F_Get_BtnID_加点点数(1100));
            Assert.False(_mdm.F_判断该BtnID是否满级(1100));
            Assert.Equal(7, _points[^1]);

            // Resetting returns all 10 points; after a recalc the 1101 buff is 0 again.
            _mdm.F_重置修行点();
            Assert.Equal(10, _points[^1]);
            _mdm.F_开始游戏_计算玩家加点();
            Assert.Equal(0, _mdm.F_Get_PlayerLevel_BuffVal(1101));
        }

        [Fact]
        public void Records_that_jobs_branch_on()
        {
            Assert.False(_mdm.F_判断对话(1002));
            _mdm.F_完成对话(1002);
            Assert.True(_mdm.F_判断对话(1002));

            // Each call reports true the first time and records the ID, so the same ID gives false
            // next time.
            Assert.True(_mdm.F_判断并保存该章节提示(2));
            Assert.False(_mdm.F_判断并保存该章节提示(2));
            Assert.True(_mdm.F_判断并保存该打坐点(9));
            Assert.False(_mdm.F_判断并保存该打坐点(9));

            _mdm._Data_SL._List_已解锁_同伴.Add(3002);
            // A companion counts only when it is both unlocked and selected.
            Assert.False(_mdm.F_判断同伴是否解锁并且使用(3002));
            _mdm._Data_SL._当前使用同伴 = 3002;
            Assert.True(_mdm.F_判断同伴是否解锁并且使用(3002));
            Assert.True(_mdm.F_判断当前同伴是否解锁());
            Assert.False(_mdm.F_判断当前化形是否已经解锁());
        }
    }
}
