/*
 * Variant that gates the boss behind breaking jars. Until the chest ID is recorded as opened, Init
 * hides the walls, disables the trigger and counts jar deaths. When the count reaches the
 * threshold, it records the chest as opened, spawns the boss, turns the walls on and closes them.
 * Once the chest is opened, Init follows the base logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy_区域触发式Boss生成器_毒敌大王 : Enemy_区域触发式Boss生成器
{
    public int _首次击破几个罐子激活Boss = 5;
    [UnityEngine.Header("和宝箱ID一致,首次需要击破五个罐子用于激活毒敌大王")]
    public int _宝箱ID = 42150;
    public List<Enemy_罐子1> _List_Enemy_罐子1;
    private int _当前被击破罐子数量;
    private bool _需要统计罐子击破数量; //区分原小怪击破次数

    private void Awake()
    {
        _当前被击破罐子数量 = 0;
        foreach (var 罐子 in _List_Enemy_罐子1)
        {
            // Subscribed in Awake, before Init runs; deaths outside counting mode are ignored by
            // the flag check.
            罐子._Event_死亡 += F_检测到罐子被击破;
        }
    }

    private void F_检测到罐子被击破()
    {
        if (_需要统计罐子击破数量)
        {
            _当前被击破罐子数量++;
            // With the default threshold of 5, the fifth counted jar death triggers the spawn;
            // clearing the flag makes later deaths ignored.
            if (_当前被击破罐子数量 >= _首次击破几个罐子激活Boss)
            {
                // Recording the chest as opened is what makes the next Init take the opened
                // branch.
                BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance.F_打开宝箱_新(_宝箱ID); //用于计数,交互代码逻辑
                _需要统计罐子击破数量 = false;
                F_生成Boss();

                foreach (var 墙 in _Boss生成器._List_二进墙)
                {
                    墙.gameObject.SetActive(true);
                }
                _Boss生成器.F_关闭二进墙();
            }
        }
    }

    public override void Init()
    {
        Debug.LogWarning("Init>>Enemy_区域触发式Boss生成器");
        _Boss生成器.F_Init_数据();

        if (BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断宝箱已开启_新(_宝箱ID) == true)
        {
            _需要统计罐子击破数量 = false;
            if (BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)_BossName) == true)
            {
                Debug.LogWarning($"<<{_BossName}>>已击败或不存在");
                _需要触发生成 = false;
                _Boss姿势.SetActive(false);
                _Boss生成器.Init();
                return;
            }

            Debug.LogWarning($"<<{_BossName}>>未击败");
            _需要触发生成 = true;
            _Boss姿势.SetActive(true);
        }
        else
        {
            _需要统计罐子击破数量 = true;
            _当前被击破罐子数量 = 0;
            // The area trigger is disabled, so only breaking jars can start the fight.
            _需要触发生成 = false;
            _Boss姿势.SetActive(true);
            foreach (var 墙 in _Boss生成器._List_二进墙)
            {
                墙.gameObject.SetActive(false);
            }
        }
    }
}
