/*
 * Item data asset. Lookup is a linear scan over the list by _PorpID.
 */
using System;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_道具")]
public class SOData_Prop : ScriptableObject
{
    public List<DataInfo_Porp> _List_Porp_Info;
    /// <summary>
    /// Returns the first item with a matching ID. An unknown ID throws rather than returning null.
    /// </summary>
    public DataInfo_Porp F_Porp_ID_Get_Info(int id)
    {
        foreach (var item in _List_Porp_Info)
        {
            if (id == item._PorpID)
            {
                return item;
            }
        }
        throw new Exception($"没找到该ID对应的道具<<{id}");
    }
}
[System.Serializable]
public class DataInfo_Porp
{
    public int _PorpID;
    public Sprite _Sprite;
    public int _效果ID;
    public float _效果Val;
    public string _PorpName;
    public string _Porp介绍;
}
