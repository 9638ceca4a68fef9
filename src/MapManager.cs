/*
 * Singleton that caches up to five instantiated maps in a first-in, first-out queue and tracks
 * which one is shown. Maps are created through Addressables, initialized, hidden and then looked
 * up by ID. The teleport methods return false for a map not in the queue, so F_实例化地图 has to finish
 * first. Showing a map always hides the one shown before it.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.Pool;


public class MapManager : BELTELIO_MonoSingleton<MapManager>
{
    SOData_Map _mData_Map;
    public SOData_Map _Data_Map
    {
        get
        {
            // Read from MyDataManager on first use. A null result is not kept, so the lookup
            // repeats until the data is there.
            if (_mData_Map == null)
            {
                _mData_Map = MyDataManager.Instance._SOData_Map;
            }
            return _mData_Map;
        }
    }
    
    Queue<MapController> _Queue_Map = new Queue<MapController>();
    MapController _Last_MapC;
    /// <summary>
    ///返回null为在缓存队列没找到
    /// </summary>
    public MapController F_Get地图(int mapID)
    {
        foreach (MapController item in _Queue_Map)
        {
            if(item._MapID == mapID)
            {
                return item;
            }
        }
        return null;
    }

    public void F_清空地图缓存()
    {
        while(_Queue_Map.Count > 0)
        {
            Destroy(_Queue_Map.Dequeue().gameObject);
        }
    }

    /// <summary>
    /// Returns the coroutine so callers can yield on it and find the map with F_Get地图 once it is
    /// queued.
    /// </summary>
    public Coroutine F_实例化地图(int mapID) 
    {
        return StartCoroutine(Cor_实例化地图(mapID));
    }
    IEnumerator Cor_实例化地图(int mapID)
    {
        AsyncOperationHandle<GameObject> handle = Addressables.InstantiateAsync(_Data_Map.F_Get地图Path(mapID),this.transform ,false,true);
        yield return handle;
        MapController mapC = handle.Result.GetComponent<MapController>();
        mapC.Init(mapID);
        mapC.F_隐藏();
        _Queue_Map.Enqueue(mapC);
        yield return new WaitForEndOfFrame();
        // Eviction follows creation order, and lookups do not refresh it. After a sixth map is
        // queued, the first one created is destroyed even if it is the one being shown.
        while (_Queue_Map.Count > 5)
        {
            Destroy(_Queue_Map.Dequeue().gameObject);
        }
        yield return new WaitForEndOfFrame();
    }
    public void F_重置()
    {
        foreach (MapController item in _Queue_Map)
        {
            item.F_重置();
        }
    }

    #region - 提示信息 -
    public void F_传入地图ID获得大小地图名字(int mapID, out string 大地图名字, out string 小地图名字)
    {
        // Integer division picks the chapter name: mapID 203 uses index 2.
        大地图名字 = _Data_Map._List_章节地图Name[mapID / 100];
        小地图名字 = _Data_Map.F_Map_ID_Get_Name(mapID);
    }
    #endregion

    #region - 传送 -
    public bool F_加载地图_To_传送点(int mapID, int 传送点ID, bool Is重置,out Vector2 pos)
    {
        MapController mapC = F_Get地图(mapID);
        if(mapC == null)
        {
            pos = Vector2.zero;
            return false;
        }
        F_显示地图(mapC, Is重置);
        pos = mapC.F_Get_传送点(传送点ID);
        return true;
    }
    public bool F_加载地图_To_上香点(int mapID, out Vector2 pos)
    {
        MapController mapC = F_Get地图(mapID);
        if (mapC == null)
        {
            pos = Vector2.zero;
            return false;
        }
        F_显示地图(mapC, true);
        pos = mapC.F_Get_上香点();
        return true;
    }
    #endregion

    #region - 地图管理 -

    public void F_隐藏上一个地图()
    {
        if (_Last_MapC != null)
        {
            // Clearing the reference makes F_得到当前地图 throw until another map is shown.
            _Last_MapC.F_隐藏();
            _Last_MapC = null;
        }
    }
    public MapController F_得到当前地图()
    {
        if(_Last_MapC == null)
        {
            throw new System.Exception("当前没有地图");
        }
        return _Last_MapC;
    }

    public void F_显示地图(MapController mapC, bool Is重置)
    {
        // Showing the map that is already current hides it first, so its enemies get F_隐藏 and then
        // F_显示.
        F_隐藏上一个地图();
        _Last_MapC = mapC;
        mapC.F_显示(Is重置);
    }

    #endregion

}
