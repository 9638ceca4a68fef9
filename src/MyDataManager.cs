/*
 * Holds the current save (_Data_SL) and the ScriptableObject data assigned to its fields. Init
 * reads the save from a JSON file and F_保存数据 writes the whole save back; the record methods query
 * and update the save's lists. Some record methods save at once, while others only change memory
 * until the next F_保存数据. For cultivation points, the remaining count is level minus points spent,
 * adding a level checks the cost of the button's next buff, and F_开始游戏_计算玩家加点 sums every bought
 * level into a cache of buff totals. That cache is rebuilt on the start-game event. Changes to the
 * level or the points raise EventArgs_Player_修行点_Change with the remaining count.
 */
using BELTELIO;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 数据管理/ 存档(_Data_SL)的读写，以及启动时载入的SO数据/
/// </summary>
public class MyDataManager : BELTELIO_MonoSingleton<MyDataManager>
{
    public SOData_Player _SOData_Player;
    public SOData_PlayerLevel _SOData_PlayerLevel;
    public SOData_PlayerOther _SOData_PlayerOther;
    public SOData_Enemy _SOData_Enemy;
    public SOData_对话 _SOData_对话;
    public SOData_Map _SOData_Map;
    public SOData_Prop _SOData_Prop;
    public SOData_Audio _SOData_Audio;

    /// <summary>
    /// 当前存档/
    /// </summary>
    public PlayerItemDataInfo _Data_SL = new PlayerItemDataInfo();

    /// <summary>
    /// 加点后的Buff数值(BuffID,总值)，F_开始游戏_计算玩家加点时计算/
    /// </summary>
    private Dictionary<int, float> _Dict_BuffVal;

    /// <summary>
    /// The file name is fixed and lives under Application.persistentDataPath, so there is one save
    /// slot.
    /// </summary>
    private static string _存档路径 => Path.Combine(Application.persistentDataPath, "PlayerItemDataInfo.json");

    /// <summary>
    /// 三连加成，生命上限倍率(默认1，三连后1.2)，单独保存/
    /// </summary>
    public float _已三连
    {
        // Kept in PlayerPrefs rather than the JSON save, so F_重置数据 does not clear it; a missing
        // key reads as 1.
        get => PlayerPrefs.GetFloat("_已三连", 1);
        set
        {
            PlayerPrefs.SetFloat("_已三连", value);
            PlayerPrefs.Save();
        }
    }

    public int _玩家等级
    {
        get => _Data_SL._Player等级;
        set
        {
            // The setter raises the remaining-points event; writing _Data_SL._Player等级 directly
            // skips it.
            _Data_SL._Player等级 = value;
            F_触发修行点变化();
        }
    }

    /// <summary>
    /// 周目加成，敌人生命和攻击倍率/
    /// </summary>
    public float _周目加成 => 1 + (_Data_SL._周目 - 1) * _SOData_Player.每周目敌人加成;

    /// <summary>
    /// 开始游戏(也是继续存档)时算一次加点，修行点数随之显示/
    /// </summary>
    private void Start()
    {
        // On each start-game event the buff totals are recomputed from the save that is current at
        // that moment.
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_开始游戏._EventID, args => F_开始游戏_计算玩家加点());
    }

    /// <summary>
    /// 只读取存档，SO数据之后才载入/
    /// </summary>
    public void Init()
    {
        // A missing file yields a fresh default save.
        _Data_SL = File.Exists(_存档路径)
            ? JsonUtility.FromJson<PlayerItemDataInfo>(File.ReadAllText(_存档路径))
            : new PlayerItemDataInfo();
        // Clearing the cache makes the next F_Get_PlayerLevel_BuffVal rebuild it from the save
        // just loaded.
        _Dict_BuffVal = null;
    }

    public void F_保存数据()
    {
        // Overwrites the file with the full serialized save each time.
        File.WriteAllText(_存档路径, JsonUtility.ToJson(_Data_SL));
    }

    /// <summary>
    /// 新的轮回/
    /// </summary>
    public void F_重置数据()
    {
        // Replaces the save with a default one, writes it, and recomputes the buff totals, which
        // are now empty.
        _Data_SL = new PlayerItemDataInfo();
        F_保存数据();
        F_开始游戏_计算玩家加点();
    }

    /// <summary>
    /// 再入轮回/
    /// </summary>
    public void F_重置数据_再入轮回()
    {
        _Data_SL.F_重置数据_再入轮回();
        F_保存数据();
    }

    #region 记录
    public bool F_判断对话(int 对话ID) => _Data_SL._List_对话类型_ID_已完成.Contains(对话ID);
    /// <summary>
    /// Records only in memory; the change persists at the next F_保存数据.
    /// </summary>
    public void F_完成对话(int 对话ID) => _Data_SL._List_对话类型_ID_已完成.TryAdd(对话ID);

    public bool F_判断Boss是否已经击败(int bossID) => _Data_SL._List_Boss已击败.Contains(bossID);
    public void F_击败Boss(int bossID)
    {
        // Unlike dialogue and chest records, a boss defeat is written to disk at once.
        _Data_SL._List_Boss已击败.TryAdd(bossID);
        F_保存数据();
    }

    /// <summary>
    /// 旧宝箱再入轮回后不重置，新宝箱重置/
    /// </summary>
    public bool F_判断宝箱已开启_旧(int 宝箱ID) => _Data_SL._List_已开启箱子ID_旧.Contains(宝箱ID);
    /// <summary>
    /// Neither chest record saves here.
    /// </summary>
    public void F_打开宝箱_旧(int 宝箱ID) => _Data_SL._List_已开启箱子ID_旧.TryAdd(宝箱ID);
    public bool F_判断宝箱已开启_新(int 宝箱ID) => _Data_SL._List_已开启箱子ID_新.Contains(宝箱ID);
    public void F_打开宝箱_新(int 宝箱ID) => _Data_SL._List_已开启箱子ID_新.TryAdd(宝箱ID);

    public bool F_TryGet空降宝箱位置(int 宝箱ID, out Vector2 pos) => _Data_SL._Dict_宝箱位置.TryGetValue(宝箱ID, out pos);
    /// <summary>
    /// The indexer overwrites any earlier position stored for the same ID; this is not saved here.
    /// </summary>
    public void F_保存空降宝箱位置(int 宝箱ID, Vector2 pos) => _Data_SL._Dict_宝箱位置[宝箱ID] = pos;

    public bool F_判断精魄是否已经解锁(int 精魄ID) => _Data_SL._List_已解锁_精魄.Contains(精魄ID);
    public bool F_判断当前化形是否已经解锁() => _Data_SL._List_已解锁_变身.Contains(_Data_SL._当前使用变身);
    public bool F_判断是否解锁同伴(int 同伴ID) => _Data_SL._List_已解锁_同伴.Contains(同伴ID);
    public bool F_判断当前同伴是否解锁() => F_判断是否解锁同伴(_Data_SL._当前使用同伴);
    public bool F_判断同伴是否解锁并且使用(int 同伴ID) => F_判断是否解锁同伴(同伴ID) && _Data_SL._当前使用同伴 == 同伴ID;

    /// <summary>
    /// 第一次触发返回true并记录/
    /// </summary>
    public bool F_判断并保存该章节提示(int 章节ID) => F_第一次记录(_Data_SL._List_章节提示_ID_已经触发, 章节ID);
    public bool F_判断并保存该打坐点(int 打坐点ID) => F_第一次记录(_Data_SL._List_打坐点_ID_已经打坐, 打坐点ID);
    /// <summary>
    /// Returns true only the first time an ID is seen, adding it and saving immediately; every
    /// later call returns false and writes nothing.
    /// </summary>
    private bool F_第一次记录(List<int> list, int id)
    {
        if (list.Contains(id)) return false;
        list.Add(id);
        F_保存数据();
        return true;
    }

    /// <summary>
    /// Sets the current incense map and also adds it to the list of all such maps, then saves.
    /// </summary>
    public void F_上香(int mapID)
    {
        _Data_SL._上香地图ID = mapID;
        _Data_SL._List_所有上香的地图ID.TryAdd(mapID);
        F_保存数据();
    }

    public void F_敲钟(int 铜钟ID)
    {
        // Not saved here.
        _Data_SL._钟1[铜钟ID] = true;
    }
    #endregion

    #region 修行加点
    public int F_Get_BtnID_加点点数(int btnID) => _Data_SL._Player_LevelInfo.F_Get_BtnID_加点点数(btnID);
    public int F_Get_BtnID_最大点数(int btnID) => _SOData_PlayerLevel.F_Get_BtnID_最大点数(btnID);

    /// <summary>
    /// 剩余修行点 = 等级 - 已用点数/
    /// </summary>
    private int _剩余修行点 => _Data_SL._Player等级 - _Data_SL._Player_LevelInfo._已用技能点数;

    /// <summary>
    /// 加一级，成功返回true；canOn：修行点够且未满级/
    /// </summary>
    public bool F_添加BtnID点数(int btnID, out bool canOn)
    {
        // F_判断该BtnID是否满级 is true while a next level exists, and it runs first, so 预选 is asked for
        // the next level only when points are below the maximum. For example, at level 5 with 3
        // points used, 2 remain: a next level costing 1 is allowed, and one costing 3 is refused
        // with canOn false.
        canOn = F_判断该BtnID是否满级(btnID) && _剩余修行点 >= F_Get_PlayerLevel_Buff_预选(btnID)._每一级消耗点数;
        if (!canOn) return false;
        _Data_SL._Player_LevelInfo.F_添加点数(btnID);
        F_触发修行点变化();
        return true;
    }

    /// <summary>
    /// 刚刚购买的那一级/
    /// </summary>
    public DataInfo_PlayerLevel_Buff F_Get_PlayerLevel_Buff(int btnID)
    {
        var btn = _SOData_PlayerLevel.F_Geto_PlayerLevel_Btn(btnID);
        // Index is points minus one, so after one purchase it reads _List_BuffID[0]; it needs at
        // least one point bought.
        return _SOData_PlayerLevel.F_Geto_PlayerLevel_Buff(btn._List_BuffID[F_Get_BtnID_加点点数(btnID) - 1]);
    }

    /// <summary>
    /// 下一级/
    /// </summary>
    public DataInfo_PlayerLevel_Buff F_Get_PlayerLevel_Buff_预选(int btnID)
    {
        var btn = _SOData_PlayerLevel.F_Geto_PlayerLevel_Btn(btnID);
        // Index is the current point count, so with 0 points it gives the first level.
        return _SOData_PlayerLevel.F_Geto_PlayerLevel_Buff(btn._List_BuffID[F_Get_BtnID_加点点数(btnID)]);
    }

    /// <summary>
    /// 还能加点(有下一级)时为true/
    /// </summary>
    public bool F_判断该BtnID是否满级(int btnID) => F_Get_BtnID_加点点数(btnID) < F_Get_BtnID_最大点数(btnID);

    public float F_Get_PlayerLevel_BuffVal(int buffID)
    {
        // After Init clears the cache, the first read rebuilds it, which also raises the points
        // event; an ID that was never bought reads 0.
        if (_Dict_BuffVal == null) F_开始游戏_计算玩家加点();
        return _Dict_BuffVal.TryGetValue(buffID, out float val) ? val : 0;
    }

    public void F_重置修行点()
    {
        _Data_SL.F_重置修行点();
        F_触发修行点变化();
    }

    /// <summary>
    /// 按已购买的等级汇总各Buff数值/
    /// </summary>
    public void F_开始游戏_计算玩家加点()
    {
        // Buttons missing from the level data are skipped, levels past the end of _List_BuffID are
        // ignored, and unknown buff IDs are skipped. A buff ID that appears more than once is
        // summed: a button with 2 levels whose _List_BuffID is [1901, 1901] and whose buff gives
        // 0.5 per level totals 1.0 for 1901.
        _Dict_BuffVal = new Dictionary<int, float>();
        foreach (var btnInfo in _Data_SL._Player_LevelInfo._Dict_BtnID_点数)
        {
            if (!_SOData_PlayerLevel._Dict_PlayerLevel_Info_Btn.TryGetValue(btnInfo.Key, out var btn)) continue;
            for (int i = 0; i < btnInfo.Value && i < btn._List_BuffID.Length; i++)
            {
                if (!_SOData_PlayerLevel._Dict_PlayerLevel_Info.TryGetValue(btn._List_BuffID[i], out var buff)) continue;
                // When the ID is absent, sum stays 0.
                _Dict_BuffVal.TryGetValue(btn._List_BuffID[i], out float sum);
                _Dict_BuffVal[btn._List_BuffID[i]] = sum + buff._每一级数值;
            }
        }
        F_触发修行点变化();
    }

    private void F_触发修行点变化()
    {
        // No event is raised while _SOData_PlayerLevel is unassigned.
        if (_SOData_PlayerLevel != null) EventArgs_Player_修行点_Change.Trigger(_剩余修行点);
    }
    #endregion

    /// <summary>
    /// Static shortcuts that go through Instance, so they need the singleton to exist.
    /// </summary>
    public static DataInfo_Player招式 F_Get_Player_招式系数(int 招式ID) => Instance._SOData_Player.F_Get_Player_招式系数(招式ID);
    public static DataInfo_Player技能 F_Get_Player_技能(int 技能ID) => Instance._SOData_Player.F_Get_Player_技能(技能ID);
}
