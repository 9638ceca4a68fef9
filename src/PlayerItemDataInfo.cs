/*
 * Holds the serializable save data for one playthrough: cycle number, level and experience, unlock
 * flags, current loadout IDs, progress lists and item counts. The constructor sets starting values
 * and empty collections. F_重置数据_再入轮回 starts a new cycle but clears only per-run progress.
 * Player_LevelInfo keeps per-button purchase counts and works out the spent skill points from
 * MyDataManager's level data.
 */
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class PlayerItemDataInfo
{
    /// <summary>
    /// Starts at 1 and goes up by one on each F_重置数据_再入轮回.
    /// </summary>
    public int _周目;



    public int _Player等级;
    public float _Player经验;
    /// <summary>
    /// -1 means no incense map recorded yet; the map-switch state then loads map 101 instead.
    /// </summary>
    public int _上香地图ID;
    public float _该存档游玩时间;  
    /// <summary>
    /// Three flags; only the array length is set here.
    /// </summary>
    public bool[] _钟1;
    #region 精魄
    public bool _解锁_定身术;
    public bool _解锁_聚形散气;
    /// <summary>
    /// 弃用
    /// </summary>
    [System.Obsolete]
    public bool _解锁_化形_广智;
    public bool _解锁_身外身法;
    /// <summary>
    /// 弃用
    /// </summary>
    [System.Obsolete]
    public bool _解锁_精魄_幽魂;

    public int _当前使用精魄;
    public int _当前使用变身;
    public int _当前使用套装;
    public int _当前使用同伴;
    /// <summary>
    /// 弃用
    /// </summary>
    [System.Obsolete]
    public MyDictionary<int, bool> _Dict_精魄解锁状态 = new MyDictionary<int, bool>();
    #endregion
    public bool _解锁_出租云;
    public bool _解锁_AK;
    /// <summary>
    /// 弃用
    /// </summary>
    [System.Obsolete]
    public bool _解锁_猪八戒;
    /// <summary>
    /// 弃用
    /// </summary>
    [System.Obsolete]
    public bool _解锁_四姐;
    public List<int> _List_对话类型_ID_已完成;
    public List<int> _List_章节提示_ID_已经触发;
    public List<int> _List_打坐点_ID_已经打坐;
    public List<int> _List_所有上香的地图ID;
    /// <summary>
    /// The cycle reset clears only the new box list, so IDs in the old list survive a new cycle.
    /// </summary>
    public List<int> _List_已开启箱子ID_旧;
    public List<int> _List_已开启箱子ID_新;
    public List<int> _List_Boss已击败;
    public MyDictionary<int, Vector2> _Dict_宝箱位置;
    public Player_BuffInfo _Player_BuffInfo_永久;
    public Player_LevelInfo _Player_LevelInfo;

    public int _猪员外_阶段;
    public bool _获得醒酒石;
    public bool _获得金片;
    public bool _获得石之厉;
    public bool _地窖入口已开启;
    public bool _成功划船;


    //物品数量
    public int _道具_102;
    public int _道具_103;
    public int _道具_104;
    public int _道具_105;
    public int _道具_6001;
    public List<int> _List_已解锁_精魄;
    public List<int> _List_已解锁_变身;
    public List<int> _List_已解锁_同伴;
    public List<int> _List_已解锁_套装;
    /// <summary>
    /// The default loadout IDs (1005, 2001, 4001, 3001) are set here, and the suit list starts with
    /// 4001 so the equipped suit counts as unlocked.
    /// </summary>
    public PlayerItemDataInfo()
    {
        _周目 = 1;
        _上香地图ID = -1;
   
        _钟1 = new bool[3];
        _当前使用精魄=1005;
        _当前使用变身=2001;
        _当前使用套装=4001;
        _当前使用同伴=3001;
        _List_对话类型_ID_已完成=new List<int>();
        _List_章节提示_ID_已经触发 = new List<int>();
        _List_打坐点_ID_已经打坐 = new List<int>();
        _List_所有上香的地图ID = new List<int>();
        _List_已开启箱子ID_旧 = new List<int>();
        _List_已开启箱子ID_新=new List<int>();
        _List_Boss已击败=new List<int>();
        _Dict_宝箱位置=new MyDictionary<int, Vector2>();
        _Player_BuffInfo_永久 = new Player_BuffInfo();
        _Player_LevelInfo = new Player_LevelInfo();
        _猪员外_阶段 = 1;
        _List_已解锁_精魄 = new List<int>();
    _List_已解锁_变身 = new List<int>();
        _List_已解锁_同伴 = new List<int>();
        _List_已解锁_套装 = new List<int> { 4001 };
    }
    /// <summary>
    /// Keeps level info, permanent buffs, unlock lists, dialogue and chapter-hint lists, item
    /// counts and the old box list. It clears bosses, chest positions, new boxes and the quest
    /// flags, and puts the stage back to 1.
    /// </summary>
    public void F_重置数据_再入轮回()
    {
        _周目++;
        _上香地图ID = -1;
        _List_Boss已击败 = new List<int>();
        _Dict_宝箱位置 = new MyDictionary<int, Vector2>();
        _List_已开启箱子ID_新 = new List<int>();
        _猪员外_阶段 = 1;
        _获得醒酒石 = false;
        _获得金片 = false;
        _获得石之厉 = false;
        _地窖入口已开启 = false;
        _成功划船 = false;
    }
    /// <summary>
    /// Replaces the level info with an empty one, so every button count and the spent total return
    /// to 0.
    /// </summary>
    public void F_重置修行点()
    {
        _Player_LevelInfo = new Player_LevelInfo();
    }
}
[System.Serializable]
public class Player_BuffInfo
{
    public float _攻击力;
    public float _生命值;
    public float _法力值;
    public float _气力值;

}
[System.Serializable]
public class Player_LevelInfo
{
    /// <summary>
    /// 已使用了的技能点
    /// </summary>
    public int _已用技能点数
    {
        get
        {
            int point = 0;
            var soD = MyDataManager.Instance._SOData_PlayerLevel;
            foreach (var btnInfo in _Dict_BtnID_点数)
            { 
                if (soD._Dict_PlayerLevel_Info_Btn.TryGetValue(btnInfo.Key, out DataInfo_PlayerLevel_Btn pBtn))
                {
                    for (int i = 0; i < btnInfo.Value&& i < pBtn._List_BuffID.Length; i++)
                    {
                        if (soD._Dict_PlayerLevel_Info.TryGetValue(pBtn._List_BuffID[i], out DataInfo_PlayerLevel_Buff pBuff))
                        {
                            point += pBuff._每一级消耗点数;
                        }
                    }
                }
            }
            return point;
        }
    }
    /// <summary>
    /// 按钮ID,购买等级
    /// </summary>
    public MyDictionary<int, int> _Dict_BtnID_点数=new MyDictionary<int,int>();
    public Player_LevelInfo()
    {
        _Dict_BtnID_点数 = new MyDictionary<int, int>();
    }
    /// <summary>
    /// Reading an unknown button inserts a 0 entry, so this getter also changes the dictionary.
    /// </summary>
    public int F_Get_BtnID_加点点数(int btnID)
    {
        if (!_Dict_BtnID_点数.ContainsKey(btnID))
        {
            _Dict_BtnID_点数.Add(btnID, 0);
        }
        return _Dict_BtnID_点数[btnID];
    }
    /// <summary>
    /// Adds exactly one level per call; a first purchase creates the entry with 1.
    /// </summary>
    public void F_添加点数(int btnID)
    {
        if (_Dict_BtnID_点数.ContainsKey(btnID))
        { 
           _Dict_BtnID_点数[btnID]+=1; 
        }
        else
        {
            _Dict_BtnID_点数.Add(btnID,1);
        }
    }
}
