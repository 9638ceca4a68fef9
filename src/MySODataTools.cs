/*
 * Holds only constants that name where data comes from and where it goes. One spreadsheet path is
 * the source, and private sheet names pick the sheet for each data area. Public paths mark where
 * each area's .asset file is saved. Private paths point to C# enum script files. Nothing in this
 * class reads or writes these files itself.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using BELTELIO;

public static class MySODataTools
{
    public const string filePath_Excel = "C:/beltelio-remote-load/HML4/黑神话像素第四期_数值相关.xlsx";


    #region 玩家
    //表格名称
    const string tableName_Player = "玩家";
    /// <summary>
    /// Save paths are public so other classes can load the assets; sheet names stay private to this
    /// class.
    /// </summary>
    public const string savePath_SOData_Player = "Assets/_05_Data/Resources_moved/SOData/SOData_Player.asset";



    //表格名称
    const string tableName_PlayerLevel = "玩家升级";
    public const string savePath_SOData_PlayerLevel = "Assets/_05_Data/Resources_moved/SOData/SOData_PlayerLevel.asset";


    //表格名称
    const string tableName_PlayerOther = "玩家其他等级数值";
    public const string savePath_SOData_PlayerOther = "Assets/_05_Data/Resources_moved/SOData/SOData_PlayerOther.asset";

    #endregion




    #region 敌人
    //表格
    const string tableName_Enemy_基础 = "敌人基础";
    /// <summary>
    /// Enemy base stats and enemy moves come from two separate sheets but are saved to a single
    /// asset.
    /// </summary>
    const string tableName_Enemy_招式 = "敌人招式";
    public const string savePath_SOData_Enemy = "Assets/_05_Data/Resources_moved/SOData/SOData_Enemy.asset";

    /// <summary>
    /// EnemyID枚举
    /// </summary>
    const string savePath_Script_Enum_Enemy = "Assets/_05_Data/Script/Enum_Enemy.cs";
    #endregion

    #region 地图
    //表格名称
    const string tableName_Map = "地图";
    public const string savePath_SOData_Map = "Assets/_05_Data/Resources_moved/SOData/SOData_Map.asset";
    #endregion

    #region 道具
    //表格名称
    const string tableName_Porp = "道具";
    /// <summary>
    /// The constant is named Prop, but the saved file is SOData_Porp.asset, so anything that loads
    /// the file by name must use the Porp spelling.
    /// </summary>
    public const string savePath_SOData_Prop = "Assets/_05_Data/Resources_moved/SOData/SOData_Porp.asset";
    #endregion

    #region 对话
    //表格名称
    const string tableName_对话 = "对话";
    public const string savePath_SOData_对话 = "Assets/_05_Data/Resources_moved/SOData/SOData_对话.asset";


    /// <summary>
    /// The dialogue area also has paths for two enum scripts, one of them named like the
    /// Enum_对话回调事件 enum.
    /// </summary>
    const string savePath_Script_Enum_对话 = "Assets/_05_Data/Script/Enum_对话.cs";
    const string savePath_Script_Enum_对话回调事件 = "Assets/_05_Data/Script/Enum_对话回调事件.cs";
    #endregion

    #region 音效
    /// <summary>
    /// Audio data comes from a separate CSV file, not from a sheet of the main spreadsheet.
    /// </summary>
    const string filePath_Audio = "C:/beltelio-remote-load/HML4/黑神话像素第四期_数值相关 - 音效.csv";
    public const string savePath_SOData_Audio = "Assets/_05_Data/Resources_moved/SOData/SOData_Audio.asset";
    #endregion
}
