/*
 * Spawns several bosses at once from parallel arrays, where the same index selects the enemy enum,
 * the prefab and the spawn point. The room counts as cleared only when every boss has died. All
 * three death handlers per boss share one bool array, and each marks its index and then tests
 * whether all entries are true. If save data shows every listed enemy defeated, the portal and
 * chest are shown directly instead.
 */
using UnityEngine;
using UnityEngine.Events;
using BELTELIO;

/// <summary>
/// 生成多个Boss的类型, 不要使用多个脚本继承, 因为会导致UnityEvent回调很麻烦,容易漏掉,除非写个字典和计算
/// 特殊情况: 回溯战中曹焱鑫, 有2个Boss, 要满足同时死亡
/// </summary>
public class C_Boss生成器_多Boss : C_Boss生成器
{
    [Header("需要一一对应")]
    public Enum_Enemy[] _List_Enum_Enemy;
    public GameObject[] _List_BossPrefab;
    public Transform[] _List_生成位置;
    private GameObject[] _List_BossGo;
    private bool[] _List_BossGo死亡状态;

    public override void F_清空Boss()
    {
        if (_List_BossGo != null)
        {
            // Destroys every spawned boss, then drops the array so a repeated call does nothing.
            for (int i = _List_BossGo.Length - 1; i >= 0; i--)
            {
                Destroy(_List_BossGo[i]);
            }

            _List_BossGo = null;
        }
    }

    /// <summary>
    /// Returns false at the first enemy not yet beaten. An empty enum array counts as all defeated.
    /// </summary>
    private bool F_判断Boss是否已经击败()
    {
        foreach (var ii in _List_Enum_Enemy)
        {
            if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)ii) == false)
            {
                return false;
            }
        }

        return true;
    }

    public override void Init()    //Awake，外部调用初始化函数
    {
        F_Init_数据();

        // Set unconditionally after F_Init_数据 has reset it, before the spawn routine runs.
        _未生成Boss = true;


        F_判断并生成Boss();

    }

    protected override void F_判断并生成Boss()
    {
        //如果已经击败
        if (F_判断Boss是否已经击败())
        {
            _Event_Boss已死亡?.Invoke();
            _传送区域_筋斗云_Boss?.F_直接显示();
            _C_宝箱_Boss?.F_显示();


            _未生成Boss = true;

        }
        else
        {
            #region 添加BOSS

            _Event_Boss生成?.Invoke();


            //BOSS入口传送门关闭
            _传送区域_筋斗云_Boss?.F_隐藏();

            //宝箱门关闭
            _C_宝箱_Boss?.F_隐藏();


            // Sized by the enum array, so the prefab and spawn-point arrays need at least as many
            // entries or the loop throws.
            _List_BossGo = new GameObject[_List_Enum_Enemy.Length];
            _List_BossGo死亡状态 = new bool[_List_Enum_Enemy.Length];

            //接口类集合
            IBoss[] _Boss = new IBoss[_List_Enum_Enemy.Length];

            for (int i = 0; i < _List_Enum_Enemy.Length; i++)
            {
                // A per-iteration copy, so each death lambda keeps its own boss index.
                int i2 = i;
                _List_BossGo[i2] = Instantiate(_List_BossPrefab[i2], _List_生成位置[i2].position, Quaternion.identity);

                //接口类
                _Boss[i2] = _List_BossGo[i2].GetComponent<IBoss>();

                //朝向
                Vector3 scale = _List_BossGo[i2].transform.localScale;
                // Facing is taken only from the sign of the spawn point's x scale, and any other
                // magnitude on the prefab's x scale is replaced by 1 or -1.
                scale.x = _List_生成位置[i2].localScale.x > 0 ? 1 : -1;
                _List_BossGo[i2].transform.localScale = scale;

                //监听死亡Action
                _Boss[i2].F_监听Boss死亡(() =>
                {
                    F_记录Boss死亡(i2);
                });

                //监听死亡Vector2
                _Boss[i2].F_监听Boss死亡((Vector2 pos) =>
                {
                    F_记录Boss死亡_带位置(i2, pos);

                });
            }
            #endregion


            _List_传送区域 = BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图()._List_传送区域; //先判断为空

            if (_锁门)
            {
                //Boss开始生成 前锁定传送门, 避免玩家提前离开场景
                if (_List_传送区域 != null && _List_传送区域.Count > 0)
                {
                    foreach (var ii in _List_传送区域)
                    {
                        ii._已上锁 = true;
                        ii._已上锁_解锁 = false;
                    }

                    //开启传送门
                    for (int j = 0; j < _List_Enum_Enemy.Length; j++)
                    {
                        int j2 = j;
                        _Boss[j2].F_监听Boss死亡(() =>
                        {
                            F_记录Boss死亡_解锁门(j2);


                        });
                    }
                }
            }
        }
    }


    #region 因为曹焱鑫的Boss存在两个, 所以需要在两个都死后才开启



    /// <summary>
    /// 某个Boss已经死亡, 并判断是否全都死亡, 只有全死亡才算真正的死亡
    /// </summary>
    private bool F_添加死亡Boss_判断是否全死亡(int index)
    {
        //程序化错误, 先原生拿出来
        if (_List_BossGo死亡状态 == null)
        {
            // Creates the array lazily if a death arrives before the spawn routine has made it.
            _List_BossGo死亡状态 = new bool[_List_Enum_Enemy.Length];
        }

        //当前Boss对应bool置true
        _List_BossGo死亡状态[index] = true;




        //判断所有Boss是否都死亡
        foreach (var ii in _List_BossGo死亡状态)
        {
            //必须全都死亡
            if (ii == false)
            {
                return false;
            }
        }


        return true;
    }


    private void F_记录Boss死亡(int index)
    {
        //判断已经死亡的状态
        if (F_添加死亡Boss_判断是否全死亡(index))
        {
            //传送门开启
            _Event_Boss死亡?.Invoke();
            _传送区域_筋斗云_Boss?.F_显示();
        }
    }
    private void F_记录Boss死亡_带位置(int index, Vector2 pos)
    {
        //判断已经死亡的状态
        if (F_添加死亡Boss_判断是否全死亡(index))
        {
            //宝箱空降
            _Event_Boss死亡_带位置?.Invoke(pos);
            _C_宝箱_Boss?.F_空降显示(pos);
        }
    }

    private void F_记录Boss死亡_解锁门(int index)
    {
        //判断已经死亡的状态
        if (F_添加死亡Boss_判断是否全死亡(index))
        {
            //传送门解锁
            foreach (var ii in _List_传送区域)
            {
                ii._已上锁_解锁 = true;
            }
        }
    }



    #endregion






}
