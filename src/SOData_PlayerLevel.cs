/*
 * Talent data. Buttons are keyed by _BtnID and carry a level cap and the buff IDs they grant.
 * Buffs are keyed by _BuffID and carry the per-level value and point cost. Each getter throws when
 * the key is absent instead of returning a default.
 */
using System;
using BELTELIO;
using UnityEngine.UI;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_天赋")]
public class SOData_PlayerLevel : ScriptableObject
{

    /// <summary>
    /// Returns the button's _Btn_等级上限, the maximum number of points.
    /// </summary>
    public int F_Get_BtnID_最大点数(int btnID)
    {
        // Checks ContainsKey before indexing, so a missing key raises this exception instead of
        // the dictionary's own.
        if (_Dict_PlayerLevel_Info_Btn.ContainsKey(btnID))
        {
            return _Dict_PlayerLevel_Info_Btn[btnID]._Btn_等级上限;
        }
        else
        {
            throw new Exception("没有找到对应的BtnID");
        }
    }
    public DataInfo_PlayerLevel_Buff F_Geto_PlayerLevel_Buff(int buffID)
    {
        if (_Dict_PlayerLevel_Info.ContainsKey(buffID))
        {
            return _Dict_PlayerLevel_Info[buffID];
        }
        else
        {
            throw new Exception("没有找到对应的buffID");
        }
    }
    public DataInfo_PlayerLevel_Btn F_Geto_PlayerLevel_Btn(int btnID)
    {
        if (_Dict_PlayerLevel_Info_Btn.ContainsKey(btnID))
        {
            return _Dict_PlayerLevel_Info_Btn[btnID];
        }
        else
        {
            throw new Exception("没有找到对应的BtnID");
        }
    }
    public MyDictionary<int, DataInfo_PlayerLevel_Buff> _Dict_PlayerLevel_Info = new MyDictionary<int, DataInfo_PlayerLevel_Buff>();
    public MyDictionary<int, DataInfo_PlayerLevel_Btn> _Dict_PlayerLevel_Info_Btn = new MyDictionary<int, DataInfo_PlayerLevel_Btn>();

}
[System.Serializable]
public class DataInfo_PlayerLevel_Buff
{
    public int _BuffID;
    public float _每一级数值;
    public int _每一级消耗点数 = 1;
    public string _升级描述;
    public int _升级提示类型;
}
[System.Serializable]
public class DataInfo_PlayerLevel_Btn
{
    public int _BtnID;
    public int _Btn_等级上限;
    /// <summary>
    /// Buff IDs here are meant to be resolved through F_Geto_PlayerLevel_Buff. An ID without an
    /// entry makes that call throw.
    /// </summary>
    public int[] _List_BuffID;
}
