/*
 * Spawns one boss at this object's position and ties its death to the room's rewards. Init resets
 * the flags, registers the walls with this spawner, checks the prefab and then calls the spawn
 * routine. If save data marks the boss as defeated, the portal and chest are shown at once and
 * nothing spawns. Otherwise the boss is created and death listeners are registered. Those
 * listeners show the portal, drop the chest at the death position and, when locking is on, unlock
 * the current map's transit areas, which were locked at spawn time. F_关闭二进墙 closes the walls at
 * most once per Init and only when a boss was spawned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using BELTELIO;

//责任:
//1.房屋和入口
//2.判断BOSS死亡
//2.1 死亡,转换为蓝色阵法
//2.2 死亡->开放传送门
//2.3 死亡->打开宝箱(死亡位置)

public class C_Boss生成器 : MonoBehaviour, IBoss生成器
{
    public Enum_Enemy _BossName;

    public GameObject _BossPrefab;
    public C_传送区域_筋斗云_Boss _传送区域_筋斗云_Boss;
    public C_宝箱 _C_宝箱_Boss;

    protected List<C_传送区域> _List_传送区域;
    public UnityEvent _Event_Boss已死亡;
    public UnityEvent _Event_Boss生成;
    public UnityEvent _Event_Boss死亡;
    public UnityEvent<Vector2> _Event_Boss死亡_带位置;


    public bool _锁门 = true;
    public bool _更新二进墙边界无视是否锁门 = true;
    [Header("目前用于Boss未死亡,但又要更新边界的场景中使用")]
    public List<C_二进墙> _List_二进墙;
    /// <summary>
    /// True whenever no boss was spawned (missing prefab or already defeated). While set, F_关闭二进墙
    /// does nothing.
    /// </summary>
    protected bool _未生成Boss;

    /// <summary>
    /// Set by the first successful F_关闭二进墙 call. F_Init_数据 resets it, so the walls can close again
    /// after a new Init.
    /// </summary>
    protected bool _已经关闭;

    public void F_初始化二进墙()
    {
        if (_List_二进墙 != null && _List_二进墙.Count > 0)
        {
            foreach (var ii in _List_二进墙)
            {
                ii.F_接收_Boss生成器(this);
            }
        }
    }

    /// <summary>
    /// 初始化数据, 因为复写的原因, 所以拆分出此函数, 因为最好放啥也不干, 那样写了等于白写, 不要随手复写Init函数
    /// </summary>
    public virtual void F_Init_数据()
    {
        _未生成Boss = false;
        _已经关闭 = false;

        //二进墙
        F_初始化二进墙();
    }

    public virtual void Init()
    {
        F_Init_数据();

        if (_BossPrefab == null)
        {
            _未生成Boss = true;
            Debug.LogError($"<<{_BossName}>>预制体不存在");
            return;
        }


        F_判断并生成Boss();

    }




    /// <summary>
    /// 隐藏筋斗云传送门
    /// </summary>
    public void F_隐藏章节传送门()
    {
        _传送区域_筋斗云_Boss?.F_隐藏();
    }

    protected virtual void F_判断并生成Boss()
    {
        //如果已经击败
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)_BossName))
        {
            Debug.LogError($"<<{_BossName}>>已击败或不存在");

            _Event_Boss已死亡?.Invoke();
            _传送区域_筋斗云_Boss?.F_直接显示();
            _C_宝箱_Boss?.F_显示();


            _未生成Boss = true;
            return;
        }

        //添加BOSS
        //意义是:若场景载入此方法, 再进入Boss房, 生成了两个Boss, 保证下面的实例化, 必定只有一个Boss
        if (_BossGO != null)
        {
            Destroy(_BossGO);
        }
        _BossGO = Instantiate(_BossPrefab, transform.position, Quaternion.identity);

        //接口类
        IBoss _Boss = _BossGO.GetComponent<IBoss>();

        //朝向
        if (transform.localScale.x < 0)  //本体左右翻,Boss也得左右翻
        {
            Vector3 scale = _BossGO.transform.localScale;
            scale.x *= -1f; //*-1f 让Boss水平翻转
            _BossGO.transform.localScale = scale;
        }

        _Event_Boss生成?.Invoke();


        _传送区域_筋斗云_Boss?.F_隐藏();



        //监听Boss死亡()
        _Boss.F_监听Boss死亡(() =>
        {
            //传送门开启
            _Event_Boss死亡?.Invoke();
            _传送区域_筋斗云_Boss?.F_显示();
        });



        //宝箱关闭
        _C_宝箱_Boss?.F_隐藏();
        // A second listener, the overload that receives the death position, so the chest drops
        // where the boss died.
        _Boss.F_监听Boss死亡((Vector2 pos) =>
        {
            //宝箱空降
            _Event_Boss死亡_带位置?.Invoke(pos);
            _C_宝箱_Boss?.F_空降显示(pos);
        });




        // Read even when locking is off, but only used by the locking block below.
        _List_传送区域 = BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图()._List_传送区域; //先判断为空

        if (_锁门)
        {
            //Boss开始生成 前锁定传送门, 避免玩家提前离开场景
            if (_List_传送区域 != null && _List_传送区域.Count > 0)
            {
                foreach (var d in _List_传送区域)
                {
                    d._已上锁 = true;
                    // Both flags are set: the area is locked, and unlock is explicitly false until
                    // the boss dies.
                    d._已上锁_解锁 = false;
                }


                //开启传送门
                _Boss.F_监听Boss死亡(() =>
                {
                    foreach (var i in _List_传送区域)
                    {
                        i._已上锁_解锁 = true;
                    }

                });
            }
        }
    }

    public void F_关闭二进墙()
    {
        Debug.LogError("进入方法>>F_关闭二进墙");
        Debug.LogError($"_未生成Boss>>{_未生成Boss}");
        Debug.LogError($"_锁门>>{_锁门}");
        Debug.LogError($"_已经关闭>>{_已经关闭}");
        if (_未生成Boss)
        {

            return;
        }

        //无视lock开关,强制更新边界
        if (!_更新二进墙边界无视是否锁门)
        {
            if (!_锁门)
            {
                return;
            }
        }

        ////如果已经关闭，不再重复调用
        if (_已经关闭)
        {

            return;
        }
        _已经关闭 = true;


        if (_List_二进墙 != null && _List_二进墙.Count > 0)
        {
            foreach (var ii in _List_二进墙)
            {
                ii.F_关闭二进墙();
            }
        }
    }


    private void OnDisable()
    {
        // Leaving or disabling the room removes a boss that is still alive.
        F_清空Boss();
    }

    //清除Boss，禁用时执行
    public virtual void F_清空Boss()
    {
        //销毁Boss
        if (_BossGO != null)
        {
            Destroy(_BossGO);
            _BossGO = null;
        }
    }

    private GameObject _BossGO;
}
