/*
 * Tracks which units are inside this object's 2D trigger and reports one chase target from them.
 * Enter and exit events fill a list of non-player units and a player flag. Both only count
 * colliders tagged "Player", and the layer decides which kind a collider is. The two target
 * getters read that shared state: the first listed unit wins over the player, and otherwise the
 * last cached value is returned. Disabling the component clears everything and resets the cached
 * position to this object's own position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using BELTELIO;

public class C_AI_范围检测 : MonoBehaviour
{

    //敌人在范围内
    public bool _范围内有玩家 = false;

    [System.Obsolete("这个变量暂时废弃,先不考虑NPS仇恨优先,")]
    public bool _范围内有NPC = false;

    protected Vector2 _m目标位置;
    /// <summary>
    /// Returns the first listed unit's position if there is one, else the player's position if the
    /// player is inside and findable, else whatever was cached last. An exit handler may have
    /// written that cached value when the last target left.
    /// </summary>
    public virtual Vector2 _目标位置
    {
        get
        {
            if (_范围内发现敌人)
            {
                if (_List_范围内非玩家单位.Count > 0)  //只要NPC在范围内, 那么就变为NPC
                {
                    // A destroyed unit compares equal to null in Unity. Destroyed units are removed
                    // from the list, and the cached position is kept for this read.
                    if (_List_范围内非玩家单位[0] == null)
                    {
                        _List_范围内非玩家单位.RemoveAll(t => t == null);
                    }
                    else
                    {
                        _m目标位置 = _List_范围内非玩家单位[0].position;
                    }
                }
                else if (_范围内有玩家)
                {
                    _m目标位置 = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform.position;
                }
            }

            return _m目标位置;
        }
    }


    protected Transform _m目标Tsf;
    /// <summary>
    /// Uses the same priority as the position getter but caches a Transform. When entry 0 is a
    /// destroyed unit, the list is purged and the previous Transform is returned for this read.
    /// </summary>
    public virtual Transform _目标Tsf
    {
        get
        {
            if (_范围内发现敌人)
            {
                if (_List_范围内非玩家单位.Count > 0)
                {
                    if (_List_范围内非玩家单位[0] == null)
                    {
                        _List_范围内非玩家单位.RemoveAll(t => t == null);
                    }
                    else
                    {
                        _m目标Tsf = _List_范围内非玩家单位[0];
                    }
                }
                else if (_范围内有玩家)
                {
                    _m目标Tsf = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform;
                }
            }

            return _m目标Tsf;
        }
    }

    public virtual bool _范围内发现敌人
    {
        get
        {
            // && binds tighter than ||, so any listed unit makes this true even when the player
            // cannot currently be found.
            if (_List_范围内非玩家单位.Count > 0 || _范围内有玩家 && BELTELIO_MonoSingleton<GameManager>.Instance._PC._可以被敌人发现)
            {
                return true;
            }
            return false;
        }
    }

    protected List<Transform> _List_范围内非玩家单位 = new List<Transform>();  //房间内部多名NPC或怪物
    protected void OnDisable()
    {
        Clear();
    }
    public void Clear()
    {
        _List_范围内非玩家单位.Clear();
        // With no target, the position getter returns this spot until something enters.
        _m目标位置 = transform.position;
        _范围内有玩家 = false;
        _范围内有NPC = false;
    }



    //检查进入碰撞的对象是否为玩家
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            //玩家
            if (collision.gameObject.layer == 3)
            {
                _范围内有玩家 = true;
            }
            //NPC或怪物
            else if (collision.gameObject.layer != 13)  //去掉在房屋之外的NPC，他们的视野范围更小
            {
                // Guards against the same Transform being listed twice if it enters again without
                // a matching exit.
                if (!_List_范围内非玩家单位.Contains(collision.transform))
                {
                    _List_范围内非玩家单位.Add(collision.transform);
                }
            }
        }
    }
    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            //退出房间的NPC
            if (collision.gameObject.layer == 13)
            {
                _范围内有NPC = false;
            }
            //玩家
            if (collision.gameObject.layer == 3)
            {
                _范围内有玩家 = false;
                // The player's last position becomes the target only when no other unit remains to
                // take over.
                if (_List_范围内非玩家单位.Count < 1)
                {
                    //只有当玩家退出房间, 并且NPSuirenduilie中去除了这个玩家, 没有其他NPC, 此时目标应转向最后的地点
                    _m目标位置 = collision.transform.position;
                }

            }
            //NPC或怪物
            else if (collision.gameObject.layer != 13)
            {
                ////只有当移除前,队列中就1个目标的时候, 才将目标设置为当前位置,  这是为了防止, 多个NPC在范围内的时候,其位置被错误的更新
                if (_List_范围内非玩家单位.Count <= 1)
                {
                    _m目标位置 = collision.transform.position;
                }

                _List_范围内非玩家单位.Remove(collision.transform);
            }
        }
    }



}
