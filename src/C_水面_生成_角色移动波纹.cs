/*
 * Spawns ripple prefabs under characters in the water trigger. Colliders tagged "水面上的脚" or
 * "Player" get a tracker on entry. About every _间隔 seconds, Update first drops the trackers queued
 * on exit, then asks each remaining tracker whether to spawn a ripple at its transform, copying
 * that transform's scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_水面_生成_角色移动波纹 : MonoBehaviour
{
    public GameObject _GO_Prefab_波纹;
    public float _间隔 = 0.2f;

    public HashSet<C_水面_生成_角色移动波纹_单个角色信息> _List_水面上的角色;
    public HashSet<C_水面_生成_角色移动波纹_单个角色信息> _List_移除列表;

    float timer;

    /// <summary>
    /// Enable and disable both reset the sets and the timer, so a re-enabled surface starts with no
    /// tracked characters.
    /// </summary>
    private void OnEnable()
    {
        _List_水面上的角色 = new HashSet<C_水面_生成_角色移动波纹_单个角色信息>();
        _List_移除列表 = new HashSet<C_水面_生成_角色移动波纹_单个角色信息>();
        timer = _间隔;
    }

    private void OnDisable()
    {
        _List_水面上的角色 = new HashSet<C_水面_生成_角色移动波纹_单个角色信息>();
        _List_移除列表 = new HashSet<C_水面_生成_角色移动波纹_单个角色信息>();
        timer = _间隔;
    }

    private void Update()
    {
        // The tick runs only once the timer drops below zero, so the spacing between ticks is
        // slightly more than _间隔.
        if (timer >= 0)
        {
            timer -= Time.deltaTime;
            return;
        }

        timer = _间隔;
        if (_List_移除列表.Count > 0)
        {
            foreach (var tsf in _List_移除列表)
            {
                _List_水面上的角色.Remove(tsf);
            }
            _List_移除列表.Clear();
        }
        if (_List_水面上的角色.Count > 0)
        {
            foreach (var tsf in _List_水面上的角色)
            {
                if (tsf.F_轮询())
                {
                    var go = Instantiate(_GO_Prefab_波纹, tsf._Tsf.position, Quaternion.identity);
                    go.transform.localScale = tsf._Tsf.localScale;
                }
            }
        }
    }

    /// <summary>
    /// The tracker class keeps reference equality, so a collider that entered twice has two
    /// entries; both match here and both are queued.
    /// </summary>
    void F_移除(Transform tsf)
    {
        foreach (var singleTran in _List_水面上的角色)
        {
            if (singleTran._Tsf == tsf)
            {
                _List_移除列表.Add(singleTran);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "水面上的脚" || collision.tag == "Player")
        {
            _List_水面上的角色.Add(new C_水面_生成_角色移动波纹_单个角色信息(collision.transform));
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "水面上的脚" || collision.tag == "Player")
        {
            F_移除(collision.transform);
        }
    }
}


[System.Serializable]
public class C_水面_生成_角色移动波纹_单个角色信息
{
    public Transform _Tsf;
    Vector2 lastPos;
    int 轮询次数;
    public C_水面_生成_角色移动波纹_单个角色信息(Transform tsf)
    {
        _Tsf = tsf;
        lastPos = _Tsf.position;
        轮询次数 = 0;
    }

    /// <summary>
    /// Standing still: calls 1 to 3 return false and call 4 returns true, so at 0.2 s a ripple
    /// appears roughly every 0.8 s. Moving 0.5 units or more between ticks returns true at once and
    /// restarts the count.
    /// </summary>
    public bool F_轮询()
    {
        轮询次数 += 1;
        if (轮询次数 > 3)
        {
            轮询次数 = 0;
            lastPos = _Tsf.position;
            return true;
        }
        float dis = Vector2.Distance(lastPos, _Tsf.position);
        lastPos = _Tsf.position;
        if (dis < 0.5f)
        {
            return false;
        }
        轮询次数 = 0;
        return true;
    }
}
