/*
 * Serializable data structs for player skills, per-level player stats, and two further sets of
 * per-level values. Headers label some of the fields in the Inspector.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家技能数据/
/// </summary>
[Serializable]
public struct DataInfo_Player技能
{
    [Header("技能的ID(唯一标识)")]
    public int _技能ID;
    [Header("技能名称")]
    public string _技能Name;

    [Header("法力消耗")]
    public float _法力消耗;
    [Header("持续时间")]
    public float _持续时间;
    [Header("冷却时间")]
    public float _冷却时间;

    /// <summary>
    /// These Sprite fields hold references to Unity assets, so the struct stores object references
    /// as well as numbers.
    /// </summary>
    [Header("技能图标")]
    public Sprite _技能图标;
    [Header("装配图标")]
    public Sprite _装配图标;

}

/// <summary>
/// 玩家等级数据/
/// </summary>
[Serializable]
public struct DataInfo_Player等级
{
    /// <summary>
    /// Fields without a Header attribute appear under their own names in the Inspector.
    /// </summary>
    public float _生命;
    public float _法力;
    public float _气力;
    public float _攻击力;

    [Header("蓄力额外速度")]
    public float _蓄力额外速度;

    [Header("升级到下一级所需的经验")]
    public float _下一级所需经验;
}

/// <summary>
/// 广智额外数值/
/// </summary>
[Serializable]
public struct DataInfo_广智等级
{
    public float _生命;
    public float _气势;
    public float _攻击;
}

/// <summary>
/// 猴子猴孙额外数值/
/// </summary>
[Serializable]
public struct DataInfo_猴子猴孙等级
{
    public float _生命;
    public float _攻击;
}
