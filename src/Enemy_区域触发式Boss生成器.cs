/*
 * Area-trigger boss spawner. Init loads spawner data; if the boss is already beaten, it hides the
 * pose and inits the spawner at once. Otherwise it shows the pose and waits for the first layer-3
 * collider to enter the trigger, then hides the pose and inits the spawner.
 */
using UnityEngine;

public class Enemy_区域触发式Boss生成器 : MonoBehaviour, IBoss生成器
{
    [Header("主要用于进入场景中调用Init初始化,并不使用其他逻辑(不直接生成Boss)")]
    public C_Boss生成器 _Boss生成器;
    public Enum_Enemy _BossName;

    protected bool _需要触发生成; //第一次进入触发生成 或 每次进入都生成
    public GameObject _Boss姿势;

    public virtual void Init()
    {
        Debug.LogWarning("Init>>Enemy_区域触发式Boss生成器");
        _Boss生成器.F_Init_数据();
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
        return;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // The flag is cleared before spawning, so the trigger spawns at most once per Init.
        if (_需要触发生成 && collision.gameObject.layer == 3)
        {
            _需要触发生成 = false;
            F_生成Boss();
        }
    }

    protected virtual void F_生成Boss()
    {
        _Boss姿势.SetActive(false);
        _Boss生成器.Init();
    }
}
