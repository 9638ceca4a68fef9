/*
 * Lookup table for maps. Each lookup walks the list and compares _MapID. The name and prefab-path
 * lookups return the first match, and every lookup throws when no entry has that ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "SO数据_地图")]
public class SOData_Map : ScriptableObject
{
    public List<DataInfo_Map> _List_Map_Infp;
    public List<string> _List_章节地图Name;

    /// <summary>
    /// With duplicate IDs, the earliest entry in the list wins.
    /// </summary>
    public string F_Map_ID_Get_Name(int mapID)
    {
        foreach (var item in _List_Map_Infp)
        {
            if (mapID == item._MapID)
            {
                return item._MapName;
            }
        }
        throw new Exception($"没找到该ID对应的地图<<{mapID}");
    }
    public MapController F_Get地图(int mapID)
    {
        foreach (var item in _List_Map_Infp)
        {
            if(mapID == item._MapID)
            {
            }
        }
        throw new Exception($"没找到该ID对应的地图<<{mapID}");
    }
    public string F_Get地图Path(int mapID)
    {
        foreach (var item in _List_Map_Infp)
        {
            if (mapID == item._MapID)
            {
                return item._Path_MapC_Prefab;
            }
        }
        throw new Exception($"没找到该ID对应的地图<<{mapID}");
    }

}
[System.Serializable]
public class DataInfo_Map
{
    public int _MapID;
    public string _MapName;
    public string _Path_MapC_Prefab;
}
