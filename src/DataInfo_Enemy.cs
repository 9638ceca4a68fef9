/*
 * Serializable structs that hold base stats for each enemy and values for each enemy move. Header
 * attributes label every field in the Unity Inspector. Stagger, experience and timing values are
 * stored as floats.
 */
using System;
using UnityEngine;

/// <summary>
/// 敌人基础数据/
/// </summary>
[Serializable]
public struct DataInfo_Enemy基础数值
{
    [Header("敌人的ID(唯一标识)")]
    public int _EnemyID;
    [Header("敌人名称")]
    public string _EnemyName;

    [Header("生命值")]
    public float _生命值;
    [Header("攻击力")]
    public float _攻击力;
    [Header("僵直数值")]
    public float _僵直数值;
    [Header("僵直增幅")]
    public float _僵直增幅;
    [Header("超过僵直上限，爆僵直")]
    public float _僵直上限;

    [Header("玩家击杀该单位获得的经验值")]
    public float _击杀经验值;

    [Header("站立时间~xx~x秒")]
    public float _站立时间_x, _站立时间_y;
    [Header("追击时间~xx~x秒")]
    public float _追击时间_x, _追击时间_y;

}


/// <summary>
/// 敌人招式数据/
/// </summary>
[Serializable]
public struct DataInfo_Enemy招式数值
{
    [Header("敌人的招式ID(唯一标识)")]
    public int _Enemy招式ID;
    [Header("敌人的招式名称(只读)")]
    public string _只读_Enemy招式名称;

    [Header("伤害系数")]
    public float _伤害系数;
    [Header("击退的力")]
    public float _击退力度;
}
