/*
 * Root component of one map instance. Init runs once: it finds the map's named child groups and
 * collects its teleport areas and enemies, and later show, hide and reset calls fan out to those
 * objects. Spawn positions come either from the shrine area or from a teleport area picked by
 * index. MapManager calls Init and then F_隐藏 right after instantiating a map.
 */
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;
using UnityEngine.Rendering.Universal;
using System;
using UnityEngine.Rendering;
using UnityEngine.Pool;

public class MapController : MonoBehaviour
{
    GameSceneController _GSC;
    Transform _List_Tsf_上香点;
    Transform _List_Tsf_传送点;
    Transform _List_Tsf_Enemys;
    C_土地庙 _C_土地庙;
    [HideInInspector] public List<C_传送区域> _List_传送区域;
    List<IEnemy> _List_Enemy;
    IBoss生成器 _C_Boss生成器;
    int _mMapID = -1;
    public int _MapID => _mMapID;
    bool _已经进入初始化;
    public int _章节ID = -1;

    /// <summary>
    /// Needs direct children named GameSceneController, 上香点, 传送点 and EnemyList; a missing one
    /// leaves a null that fails here or on later use. A second call logs and returns null instead
    /// of this.
    /// </summary>
    public MapController Init(int mapID)
    {
        if (_已经进入初始化)
        {
            Debug.Log("MapController>>已经初始化！");
            return null;
        }
        _已经进入初始化 = true;
        _mMapID = mapID;
        _GSC = transform.Find("GameSceneController").GetComponent<GameSceneController>();
        _List_Tsf_上香点 = transform.Find("上香点");
        _List_Tsf_传送点 = transform.Find("传送点");
        _List_Tsf_Enemys = transform.Find("EnemyList");
        _List_传送区域 = new List<C_传送区域>();
        _List_Enemy = new List<IEnemy>();


        // Both lookups search 上香点 and its descendants and may yield null; F_Get_上香点 and the ?.
        // call in F_显示 handle that.
        _C_土地庙 = _List_Tsf_上香点.GetComponentInChildren<C_土地庙>();
        _C_Boss生成器 = _List_Tsf_上香点.GetComponentInChildren<IBoss生成器>();
        // Only children carrying C_传送区域 are added, so a teleport ID is the position among those
        // children. With children A, B (no component) and C, ID 1 is C.
        foreach (Transform child in _List_Tsf_传送点)
        {
            if (child.TryGetComponent<C_传送区域>(out var temp))
            {
                _List_传送区域.Add(temp);
            }
        }
        foreach (Transform child in _List_Tsf_Enemys)
        {
            if (child.TryGetComponent<IEnemy>(out var temp))
            {
                _List_Enemy.Add(temp);
            }
        }

        return this;
    }

    public MapController F_隐藏()
    {

        foreach (IEnemy item in _List_Enemy)
        {
            item.F_隐藏();
        }
        this.gameObject.SetActive(false);
        return this;
    }
    public MapController F_重置()
    {
        foreach (IEnemy item in _List_Enemy)
        {
            item.F_重置();
        }
        return this;
    }
    public void F_更新边界()
    {
        _GSC.F_更新边界();
    }
    public MapController F_显示(bool _Is重置)
    {
        this.gameObject.SetActive(true);
        _GSC.F_初始化();
        if(_章节ID > -1)
        {
            Debug.LogError("Trigger>>EventArgs_章节提示");
            EventArgs_章节提示.Trigger(_章节ID);
        }
        foreach (IEnemy item in _List_Enemy)
        {
            item.F_显示();
        }
        foreach (C_传送区域 item in _List_传送区域)
        {
            item.F_显示();
        }
        // Turns collisions of layer 6 with layers 3 and 10 back on each time a map is shown.
        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
        _C_Boss生成器?.Init();
        return this;
    }

    public Vector2 F_Get_上香点()
    {
        if (_C_土地庙 != null)
        {
            return _C_土地庙.F_得到范围内随机点();
        }
        // With no C_土地庙, the first teleport area is used, which throws if the map has none.
        return F_Get_传送点(0);
    }

    public bool F_是否存在传送点(int 传送点ID)
    {
        if (_List_传送区域 != null && 传送点ID >= 0 && _List_传送区域.Count > 传送点ID)
        {
            return true;
        }
        return false;
    }
    public Vector2 F_Get_传送点(int 传送点ID)
    {
        // Unlike F_是否存在传送点, this does not test for negative IDs. Those reach the list indexer,
        // which throws ArgumentOutOfRangeException instead of the message below.
        if (_List_传送区域 != null && _List_传送区域.Count > 传送点ID)
        {
            return _List_传送区域[传送点ID].F_GetPlayerPos();
        }
        throw new Exception(string.Format("没有传送点<<{0}>>的传送区域", 传送点ID));
    }
    public (int 地图ID, int 传送点ID) F_Get传送点ID连接的_Map_传送点ID(int 传送点ID)
    {
        if (_List_传送区域 != null && _List_传送区域.Count > 传送点ID)
        {
            return (_List_传送区域[传送点ID]._Next_MapID, _List_传送区域[传送点ID]._Next_传送点ID);
        }
        throw new Exception(string.Format("没有传送点<<{0}>>的传送区域", 传送点ID));
    }

}
