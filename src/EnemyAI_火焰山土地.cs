/*
 * Sets up the 火焰山土地 boss by registering its state machine states, loading its move values, and
 * running a detached floor that flips between 阳 and 阴. F_添加状态 has to run before any F_Get method.
 * It fills the move-value fields, unparents _Tsf_黑白地板 and _Tsf_阳阴兵, and starts Cor_切换阴阳, which
 * flips _当前地面状态是阳 through F_设置阴阳类型 at random intervals. Each F_Get method reads that flag when it
 * is called, picks the matching 墨 or 白 prefab, parents the new projectile under the floor, and
 * scales its damage from _Data._Atk. OnDestroy reverses the _PC material call and cleans up the
 * detached objects.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyAI_火焰山土地 : EnemyAI_Boss
{
    #region 招式数值 引用
    [HideInInspector] public DataInfo_Enemy招式数值 跃起散射墨弹;
    [HideInInspector] public DataInfo_Enemy招式数值 后跃追踪墨弹;
    [HideInInspector] public DataInfo_Enemy招式数值 墨球;
    [HideInInspector] public DataInfo_Enemy招式数值 墨球化柱;
    [HideInInspector] public DataInfo_Enemy招式数值 墨刃波;
    [HideInInspector] public DataInfo_Enemy招式数值 召唤阴兵;

    /// <summary>
    /// This default lasts only until F_添加状态 replaces it with the 攻击范围 child's original localScale,
    /// which is read just before that scale is enlarged.
    /// </summary>
    public Vector2 _Size_攻击范围 = new Vector2(30, 15);//默认索引侦察到的区域
    #endregion

    #region 阴阳地板

    public Transform _Tsf_黑白地板;
    public EnemyAI_火焰山土地_阴阳地板 _E_黑白地板;
    /// <summary>
    /// Lower and upper bounds in seconds for each Random.Range wait in Cor_切换阴阳; with (10, 15) the
    /// floor flips every 10 to 15 seconds.
    /// </summary>
    public Vector2 _切换阴阳间隔 = new Vector2(10, 15);
    #endregion

    public bool _开启固定出招;
    public int _固定出招序号 = 1;
    /// <summary>
    /// Each F_Get method reads this at spawn time, so change it only through F_设置阴阳类型 to keep the
    /// floor in step.
    /// </summary>
    public bool _当前地面状态是阳 = true;

    public override void F_添加状态()
    {
        // Paired with the false call in OnDestroy.
        BELTELIO_MonoSingleton<GameManager>.Instance._PC?.F_启动阴阳Mat(true);

        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_火焰山土地_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_火焰山土地_追击(5).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_火焰山土地_攻击().Init(_Data));

        #region 招式数值 赋值

        // Looked up by numeric id; the F_Get methods multiply _Data._Atk by these coefficients, so
        // these assignments must come before any projectile spawns.
        跃起散射墨弹 = MyDataManager.Instance._SOData_Enemy.F_招式数值(22001);
        后跃追踪墨弹 = MyDataManager.Instance._SOData_Enemy.F_招式数值(22002);
        墨球 = MyDataManager.Instance._SOData_Enemy.F_招式数值(22003);
        墨刃波 = MyDataManager.Instance._SOData_Enemy.F_招式数值(22004);
        墨球化柱 = MyDataManager.Instance._SOData_Enemy.F_招式数值(22005);
        召唤阴兵 = MyDataManager.Instance._SOData_Enemy.F_招式数值(22006);
        #endregion

        // Reading localPosition and writing it back as the world position after unparenting puts
        // the floor at a world point equal to its old offset. For example, local (0, -4) becomes
        // world (0, -4) wherever the boss stood, and the floor no longer follows the boss.
        Vector2 pos = _Tsf_黑白地板.localPosition;
        _Tsf_黑白地板.parent = null; _Tsf_黑白地板.position = pos;
        F_设置阴阳类型(true);
        // The loop runs on the floor's component, so it lives with the floor object rather than
        // with this boss's coroutines.
        _E_黑白地板?.StartCoroutine(Cor_切换阴阳());

        // 初始化阴兵子物体

        _Tsf_阳阴兵.parent = null;
        // Each 阴兵 starts hidden; their root was unparented just above, so it stays in the scene
        // independent of the boss.
        foreach (var item in _Enemy_阳阴兵)
        {
            item.F_隐藏();
        }

        // Assigning a Vector3 to a Vector2 drops z; the original x and y are kept here before the
        // range is widened to 50 by 30.
        _Size_攻击范围 = _Data._Mono组件._攻击范围.transform.localScale;

        _Data._Mono组件._攻击范围.transform.localScale = new Vector3(50, 30, 1);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        BELTELIO_MonoSingleton<GameManager>.Instance._PC?.F_启动阴阳Mat(false);
        _E_黑白地板?.F_延迟销毁();

        // Needed because F_添加状态 unparented this root, so destroying the boss does not take it
        // along.
        if (_Tsf_阳阴兵 != null) Destroy(_Tsf_阳阴兵.gameObject);
    }



    /// <summary>
    /// Never exits on its own; it ends only when the floor object hosting it is destroyed or stops
    /// its coroutines.
    /// </summary>
    IEnumerator Cor_切换阴阳()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(_切换阴阳间隔.x, _切换阴阳间隔.y));

            F_设置阴阳类型(!_当前地面状态是阳);
        }
    }

    public void F_设置阴阳类型(bool is阳)
    {
        _当前地面状态是阳 = is阳;
        _E_黑白地板?.F_设置阴阳类型(is阳);
    }

    #region 子弹

    /// <summary>
    /// Both branches deal _Data._Atk times the move's coefficient, e.g. 100 × 1.2 = 120. The 阳
    /// prefab receives the knockback value negated as its second argument, while the other prefab
    /// receives it positive.
    /// </summary>
    public Enemy_火焰山土地_墨球化柱 F_Get_化柱弹(Vector2 pos)
    {
        Enemy_火焰山土地_墨球化柱 弹 = null;

        if (_当前地面状态是阳)
        {
            // Parented to the floor, so the projectile is destroyed together with the floor
            // object.
            弹 = Instantiate(_C_化柱墨弹_Prefab, pos, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 墨球化柱._伤害系数, -墨球化柱._击退力度, 墨球化柱._击退力度);
        }
        else
        {
            弹 = Instantiate(_C_化柱白弹_Prefab, pos, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 墨球化柱._伤害系数, 墨球化柱._击退力度, 墨球化柱._击退力度);
        }

        return 弹;
    }

    public Enemy_火焰山土地_原地墨弹 F_Get_原地弹(Vector2 pos)
    {
        Enemy_火焰山土地_原地墨弹 弹 = null;

        if (_当前地面状态是阳)
        {
            弹 = Instantiate(_C_原地墨弹_Prefab, pos, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 墨球._伤害系数, -墨球._击退力度, 墨球._击退力度);
        }
        else
        {
            弹 = Instantiate(_C_原地白弹_Prefab, pos, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 墨球._伤害系数, 墨球._击退力度, 墨球._击退力度);
        }

        return 弹;
    }

    /// <summary>
    /// Spawns at _Tsf_球初始 instead of a caller-given point, as F_Get_追踪弹 also does.
    /// </summary>
    public Enemy_火焰山土地_散射墨弹 F_Get_散射弹()
    {
        Enemy_火焰山土地_散射墨弹 弹 = null;

        if (_当前地面状态是阳)
        {
            弹 = Instantiate(_C_散射墨弹_Prefab, _Tsf_球初始.position, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 跃起散射墨弹._伤害系数, -跃起散射墨弹._击退力度, 跃起散射墨弹._击退力度);
        }
        else
        {
            弹 = Instantiate(_C_散射白弹_Prefab, _Tsf_球初始.position, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 跃起散射墨弹._伤害系数, 跃起散射墨弹._击退力度, 跃起散射墨弹._击退力度);
        }

        return 弹;
    }

    public Enemy_火焰山土地_追踪墨弹 F_Get_追踪弹()
    {
        Enemy_火焰山土地_追踪墨弹 弹 = null;

        if (_当前地面状态是阳)
        {
            弹 = Instantiate(_C_追踪墨弹_Prefab,
                _Tsf_球初始.position, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 后跃追踪墨弹._伤害系数, -后跃追踪墨弹._击退力度, 后跃追踪墨弹._击退力度);
        }
        else
        {
            弹 = Instantiate(_C_追踪白弹_Prefab,
                  _Tsf_球初始.position, Quaternion.identity, _Tsf_黑白地板);
            弹.F_设置伤害(_Data._Atk * 后跃追踪墨弹._伤害系数, 后跃追踪墨弹._击退力度, 后跃追踪墨弹._击退力度);
        }

        return 弹;
    }

    #endregion

    public Vector2 _Size_原地墨弹 = new Vector2(5, 3);
    public Transform _Tsf_球初始;
    public Enemy_火焰山土地_墨球化柱 _C_化柱墨弹_Prefab;
    public Enemy_火焰山土地_墨球化柱 _C_化柱白弹_Prefab;

    public Enemy_火焰山土地_原地墨弹 _C_原地墨弹_Prefab;
    public Enemy_火焰山土地_原地墨弹 _C_原地白弹_Prefab;

    public Enemy_火焰山土地_散射墨弹 _C_散射墨弹_Prefab;
    public Enemy_火焰山土地_散射墨弹 _C_散射白弹_Prefab;


    public Enemy_火焰山土地_追踪墨弹 _C_追踪墨弹_Prefab;
    public Enemy_火焰山土地_追踪墨弹 _C_追踪白弹_Prefab;
    public Transform[] _Tsf_追踪墨弹;
    public Transform[] _Tsf_追踪墨弹_上;

    public Transform _Tsf_阳阴兵;
    public EnemyAI_雪僵尸[] _Enemy_阳阴兵;
    public Transform _Tsf_左下, _Tsf_右上;
}
