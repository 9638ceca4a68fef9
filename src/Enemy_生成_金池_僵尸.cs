/*
 * Collects this object's child transforms as spawn points at Start. Each call spawns a smoke
 * effect and a zombie at one random point and aims the zombie at the given transform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_生成_金池_僵尸 : MonoBehaviour
{
    List<Transform> _List_生成点位;

    public Enemy_金池_僵尸 _金池僵尸Prefab;
    public GameObject _GO_烟雾特效Prefab;

    private void Start()
    {
        _List_生成点位 = new();
        foreach (Transform child in transform)
        {
            _List_生成点位.Add(child);
        }

        //挣脱父物体
        transform.parent = null;
        transform.position = Vector3.zero;
    }

    public void F_生成一只僵尸(Transform tag, Action 死亡回调 = null)
    {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can be
        // picked.
        int index = UnityEngine.Random.Range(0, _List_生成点位.Count);
        GameObject.Instantiate(_GO_烟雾特效Prefab, _List_生成点位[index].position + new Vector3(0, 1f, -3), Quaternion.identity);
        Enemy_金池_僵尸 金池僵尸 = GameObject.Instantiate(_金池僵尸Prefab, _List_生成点位[index].position, Quaternion.identity);

        金池僵尸.F_SetTaget(tag, 死亡回调);
    }

}
