/*
 * Tuning asset for the player. It holds scalar values, a level table and lists of move and skill
 * data with lookups. Move and skill lookups scan linearly and fall back to index 0 when no ID
 * matches. The move struct can be scaled by a multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_悟空")]
public class SOData_Player : ScriptableObject
{
    public int 初始等级;
    public int 葫芦_数量;
    public float 葫芦_恢复;
    public float 棍势_一段;
    public float 棍势_二段;
    public float 棍势_三段;
    public float 棍势_四段;
    public float 气力_恢复速度;
    public float 气力_回转时间;
    public int 第二个豆等级;
    public int 第三个豆等级;
    public float 正常移动速度;
    public float 蓄力移动速度;
    public float 棍花移动速度;
    public float 翻滚速度;
    public float 蓄力状态承受伤害;
    public int 身外身法数量;
    public float 八戒攻击力;
    public float 飞机大战时长;
    public float 影身状态承受伤害;
    public float 每周目敌人加成;
    public float 大圣套生命加成;
    public float 大圣套攻击加成;
    public float 大圣套攻速加成;
    public List<DataInfo_Player等级> _List_Player等级;
    public List<DataInfo_Player招式> _List_Player招式;
    public List<DataInfo_Player技能> _List_Player技能;

    public DataInfo_Player等级 F_Get_Player_等级数值(int level)
    {
        // Out-of-range levels are clamped. For example, with 10 rows, level 15 reads row 9 and
        // level -2 reads row 0.
        level = Mathf.Clamp(level, 0, _List_Player等级.Count - 1);
        return _List_Player等级[level];
    }
    public DataInfo_Player招式 F_Get_Player_招式系数(int 招式ID)
    {
        foreach (var item in _List_Player招式)
        {
            if (item._招式ID == 招式ID)
            {
                return item;
            }
        }
        Debug.LogError($"为找到类型为为<<{招式ID}>>的招式系数");
        // A missing move logs an error and returns the first move rather than throwing.
        return _List_Player招式[0];
    }
    public DataInfo_Player技能 F_Get_Player_技能(int 技能ID)
    {
        foreach (var item in _List_Player技能)
        {
            if (item._技能ID == 技能ID)
            {
                return item;
            }
        }
        Debug.LogError($"为找到类型为为<<{技能ID}>>的技能");
        return _List_Player技能[0];
    }
    public bool F_存在该ID技能(int 技能ID)
    {
        foreach (var item in _List_Player技能)
        {
            if (item._技能ID == 技能ID)
            {
                return true; ;
            }
        }
        return false;
    }
    public bool F_TryGet_Player_技能(int 技能ID, out DataInfo_Player技能 dataInfo_Player技能)
    {
        // The out value starts as the first skill, so after a false return it still holds element
        // 0, not a default.
        dataInfo_Player技能 = _List_Player技能[0];
        foreach (var item in _List_Player技能)
        {
            if (item._技能ID == 技能ID)
            {
                dataInfo_Player技能 = item;
                return true;
            }
        }
        return false;
    }
}
[System.Serializable]
public struct DataInfo_Player招式
{
    public int _招式ID;
    public string _招式Name;
    public float _伤害系数;
    public float _气力消耗;
    public float _僵直伤害;
    public float _棍势值;
    public float _击退力度;

    /// <summary>
    /// Scales only damage, stagger and 棍势 values. 气力消耗 and 击退力度 are unchanged. For example, a 伤害系数
    /// of 1.2 times 1.5 gives 1.8. Because the struct is passed by value, the caller's original is
    /// not modified.
    /// </summary>
    public static DataInfo_Player招式 operator *(DataInfo_Player招式 招式, float multiplier)
    {
        招式._伤害系数 *= multiplier;
        招式._僵直伤害 *= multiplier;
        招式._棍势值 *= multiplier;
        return 招式;
    }
}
