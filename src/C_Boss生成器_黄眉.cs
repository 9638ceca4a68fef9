/*
 * Runs a three-stage boss fight. Stage one spawns at this object's position and starts a
 * blood-mist effect when it dies. Once its death UI has gone, stage two spawns where stage one
 * died. When stage two's UI has gone, the mist stops emitting and stage three spawns back at this
 * object's position. Only stage three's death shows the portal, unlocks the map's transit areas
 * and drops the chest. Save data is checked only for the third enemy, so beating it skips the
 * whole sequence.
 */
using UnityEngine;
using UnityEngine.Events;
using BELTELIO;

public class C_Boss生成器_黄眉 : C_Boss生成器
{
    [Header("黄眉相关")]
    public Enum_Enemy _BossName_1;
    public Enum_Enemy _BossName_2;
    public Enum_Enemy _BossName_3;

    public GameObject _BossPrefab_1;
    public GameObject _BossPrefab_2;
    public GameObject _BossPrefab_3;

    private GameObject _BossGO_1;
    private GameObject _BossGO_2;
    private GameObject _BossGO_3;


    public ParticleSystem _PS_血雾;


    public override void Init()    //Awake，外部调用初始化函数
    {
        // The mist must be idle until the first stage dies.
        _PS_血雾.Stop();

        // All three prefabs are required. If any is missing, nothing spawns and the areas stay as
        // they were.
        if (_BossPrefab_1 == null || _BossPrefab_2 == null || _BossPrefab_3 == null)
        {
            Debug.LogError($"<<{_BossName}>>预制体不存在");
            return;
        }

        //如果已经击败
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断Boss是否已经击败((int)_BossName_3))
        {
            Debug.LogError($"<<{_BossName}>>已击败或不存在");

            _Event_Boss已死亡?.Invoke();
            _传送区域_筋斗云_Boss?.F_直接显示();
            _C_宝箱_Boss?.F_显示();



        }
        else
        {
            _List_传送区域 = BELTELIO_MonoSingleton<MapManager>.Instance.F_得到当前地图()._List_传送区域; //先判断为空

            if (_锁门)
            {
                //先锁定传送门, 避免玩家提前离开场景
                if (_List_传送区域 != null && _List_传送区域.Count > 0)
                {
                    foreach (var ii in _List_传送区域)
                    {
                        ii._已上锁 = true;
                        ii._已上锁_解锁 = false;
                    }
                }
            }


            // Removes stage objects left from an earlier run so only one sequence is active.
            F_清空所有Boss实体();
            F_生成第1个Boss();
        }


    }

    private void F_生成第1个Boss()
    {
        //添加BOSS1
        _BossGO_1 = Instantiate(_BossPrefab_1, transform.position, Quaternion.identity);
        //接口类
        var _Boss = _BossGO_1.GetComponent<IBoss>();
        _Boss._开启Boss死亡UI = false; //第一个和第二个黄眉都不开启死亡UI
        // Called only on the first stage.
        _Boss.F_特殊调用1();//黄眉特殊调用

        _Event_Boss生成?.Invoke();

        //BOSS入口传送门关闭
        _传送区域_筋斗云_Boss?.F_隐藏();
        //宝箱门关闭
        _C_宝箱_Boss?.F_隐藏();


        //监听Boss死亡
        _Boss.F_监听Boss死亡(() =>
        {


            //开始血雾
            _PS_血雾.Play();



        });

        //监听BossUI最后结束消失后
        _Boss.F_监听Boss死亡_消失后((Vector2 pos) =>
        {
            //生成下一个Boss
            F_生成第2个Boss(pos);
        });
    }
    private void F_生成第2个Boss(Vector2 pos)   //因为特殊调用, 不需要像之前先留空宝箱,保证位置
    {
        //添加BOSS2
        _BossGO_2 = Instantiate(_BossPrefab_2, pos, Quaternion.identity);
        //接口类
        var _Boss = _BossGO_2.GetComponent<IBoss>();
        _Boss._开启Boss死亡UI = false; //第一个和第二个黄眉都不开启死亡UI



        // Uses the overload without a position. Stage three spawns at this object's position, not
        // where stage two died.
        _Boss.F_监听Boss死亡_消失后(() =>
        {

            //生成下一个Boss
            F_生成第3个Boss();
        });
    }

    private void F_生成第3个Boss()
    {
        //血雾消失
        _PS_血雾.Stop(true, ParticleSystemStopBehavior.StopEmitting);

        //添加BOSS3
        _BossGO_3 = Instantiate(_BossPrefab_3, transform.position, Quaternion.identity);

        //接口类
        var _Boss = _BossGO_3.GetComponent<IBoss>();
        // Only the final stage shows the death UI.
        _Boss._开启Boss死亡UI = true;

        //监听Boss死亡(白色) -> 开关门
        _Boss.F_监听Boss死亡(() =>
        {
            _Event_Boss死亡?.Invoke();
            //传送门开启
            _传送区域_筋斗云_Boss?.F_显示();

            //解锁传送门
            if (_List_传送区域 != null)
            {
                foreach (var ii in _List_传送区域)
                {
                    ii._已上锁_解锁 = true;
                }
            }
        });
        _Boss.F_监听Boss死亡((Vector2 pos) =>
        {
            _Event_Boss死亡_带位置?.Invoke(pos);
            _C_宝箱_Boss?.F_空降显示(pos);
        });
    }




    private void OnDisable()
    {
        F_清空所有Boss实体();
    }

    //清除Boss，禁用时执行
    private void F_清空所有Boss实体()
    {
        //销毁Boss
        if (_BossGO_1 != null)
        {
            Destroy(_BossGO_1);
            _BossGO_1 = null;
        }
        if (_BossGO_2 != null)
        {
            Destroy(_BossGO_2);
            _BossGO_2 = null;
        }
        if (_BossGO_3 != null)
        {
            Destroy(_BossGO_3);
            _BossGO_3 = null;
        }
    }



}
