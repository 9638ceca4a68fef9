/*
 * Runs the 夜叉王 boss's attack state. On entry it picks one of eight combo coroutines, either at
 * random or from the boss's fixed-index setting. Each combo plays its clip, sets damage and
 * knockback on _C_攻击判断, then alternates fixed waits with re-aimed lunges, and finally returns to
 * 站立. Every wait is a nested Cor_用于子类延迟等待 started on _Data._Mono组件, and both OnEnter and OnExit
 * call StopAllCoroutines on that component. F_更新攻击方向 is the only place that reads the chase
 * target, so each lunge aims at the target's position at that moment. Damage stays on _C_攻击判断
 * across hits until a combo overwrites it, and fired orbs inherit it.
 */
using UnityEngine;
using DG.Tweening;
using BELTELIO;
using System.Collections;
using System.Collections.Generic;

public class EnemyState_夜叉王_攻击 : EnemyState_Boss
{
    private EnemyAI_夜叉王 _Mono_夜叉王;

    /// <summary>
    /// Loaded once in Init; each combo multiplies _Data._Atk by one of these coefficients when it
    /// starts or changes hits.
    /// </summary>
    private DataInfo_Enemy招式数值 三连挥刃;
    private DataInfo_Enemy招式数值 地刺;
    private DataInfo_Enemy招式数值 跳斩;
    private DataInfo_Enemy招式数值 慢踢;
    private DataInfo_Enemy招式数值 三连爪击;
    private DataInfo_Enemy招式数值 踢腿二连;
    private DataInfo_Enemy招式数值 六连挥刃;
    private DataInfo_Enemy招式数值 二连地刺;
    private DataInfo_Enemy招式数值 四连飞刃;
    private DataInfo_Enemy招式数值 三连横扫斩;
    private DataInfo_Enemy招式数值 五连横扫斩;
    private DataInfo_Enemy招式数值 突刺;
    private DataInfo_Enemy招式数值 横扫斩;

    /// <summary>
    /// Last target position read by F_更新攻击方向, kept together with the unit direction toward it that
    /// every lunge and orb uses.
    /// </summary>
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    /// <summary>
    /// Rigidbody drag captured in OnEnter and written back in OnExit.
    /// </summary>
    private float _EnterDrag;
    private bool _跟随移动;
    private Vector2 _MoveDirSpeed;
    /// <summary>
    /// F_攻击 overwrites this before it is read, so the starting 10 never selects a case.
    /// </summary>
    private int _攻击序号 = 10;
    /// <summary>
    /// Entries 1 to 8 match the switch cases in F_攻击, one per combo coroutine.
    /// </summary>
    List<int> _出招序号表 = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast throws InvalidCastException if data._Mono is not an EnemyAI_夜叉王.
        _Mono_夜叉王 = (EnemyAI_夜叉王)data._Mono;

        三连挥刃 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23001);
        地刺 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23002);
        跳斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23003);
        慢踢 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23004);
        三连爪击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23005);
        踢腿二连 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23006);
        六连挥刃 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23007);
        二连地刺 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23008);
        四连飞刃 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23009);
        三连横扫斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23010);
        五连横扫斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23011);
        突刺 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23012);
        横扫斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(23013);

        return base.Init(data);
    }

    public override void OnUpdate()
    {
        // Vector2.Lerp clamps its factor to 1. At 60 frames per second, Time.deltaTime * 10.9 is
        // about 0.18, closing about 18% of the gap each frame. At 10 frames per second it reaches
        // 1.09, and the velocity snaps straight to _MoveDirSpeed.
        if (_跟随移动) _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
    }

    public override void OnEnter()
    {
        _跟随移动 = false;
        _Rb2D.velocity = Vector2.zero;
        // Stored before any combo runs, so OnExit puts back the same drag whatever happened during
        // the state.
        _EnterDrag = _Rb2D.drag;

        // Clears coroutines left on _Data._Mono组件 before F_攻击 starts the new combo.
        _Data._Mono组件.StopAllCoroutines();
        F_攻击();
    }

    public override void OnExit()
    {
        // Stopping here ends the pending nested waits, so leaving the state mid-combo skips the
        // remaining lunges and the combo's own ChangeState.
        _Data._Mono组件.StopAllCoroutines();

        _跟随移动 = false;
        // Restores the body type, the own collider, the drag and collision between layer 6 and
        // layers 3 and 10, so the following state starts from these settings however the combo
        // ended.
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;

        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }

    private void F_攻击()
    {
        // GetRandom picks from _出招序号表; when _开启固定出招 is set, the boss's _固定出招序号 replaces that pick.
        _攻击序号 = _出招序号表.GetRandom();

        if (_Mono_夜叉王._开启固定出招) _攻击序号 = _Mono_夜叉王._固定出招序号;

        switch (_攻击序号)
        {
            case 1:
                _Mono组件.StartCoroutine(Cor_攻击_三连挥刃接地刺());
                break;
            case 2:
                _Mono组件.StartCoroutine(Cor_攻击_跳斩慢踢挥刃());
                break;
            case 3:
                _Mono组件.StartCoroutine(Cor_攻击_三连爪击踢腿二连());
                break;
            case 4:
                _Mono组件.StartCoroutine(Cor_攻击_六连挥刃二连地刺());
                break;
            case 5:
                _Mono组件.StartCoroutine(Cor_攻击_四连炎刃刀光());
                break;
            case 6:
                _Mono组件.StartCoroutine(Cor_攻击_三连长刃横扫斩());
                break;
            case 7:
                _Mono组件.StartCoroutine(Cor_攻击_五连长刃横扫斩());
                break;
            case 8:
                _Mono组件.StartCoroutine(Cor_攻击_突刺横扫斩());
                break;
            default:
                break;
        }
    }

    private void F_发射弓箭(Vector2 dir)
    {
        //生成大型剑气法球
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
        // The orb is created at _Tsf_法球 with no parent and receives the hit component's current
        // _伤害, so a combo must set damage before calling this.
        Object.Instantiate(_Mono_夜叉王._C_弹道_法球_Prefab, _Mono_夜叉王._Tsf_法球.position, Quaternion.identity)
            .F_Init(dir, _Mono组件._C_攻击判断._伤害);
    }

    /// <summary>
    /// Normalizing makes lunge speed depend only on the multiplier; e.g. target (10, 2) seen from
    /// (4, 2) gives (1, 0) and a facing scale of 1. A target straight above gives x = 0, which
    /// faces -1. Coinciding positions give a zero vector, which turns the next lunge into zero
    /// velocity.
    /// </summary>
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        var pos = _Mono.transform.position;
        _攻击方向 = (_目标位置 - (Vector2)pos).normalized;
        // Replaces the whole localScale, so y and z are reset to 1 on every aim.
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    //-----------------携程---------------------
    IEnumerator Cor_攻击_三连挥刃接地刺()
    {

        #region 开始状态

        // 动画
        _Ani.Play("三连挥刃接地刺", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连挥刃._伤害系数;
        // These values stay on _C_攻击判断 for all three lunges; the spikes at the end get their own
        // damage.
        _Mono组件._C_攻击判断._击退力度 = 三连挥刃._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        // Aims during the wind-up so the boss faces the target before the first lunge re-aims.
        F_更新攻击方向();
        #endregion

        // Pacing comes only from these waits: 0.33 s wind-up, lunges at 0.33, 1.00 and 1.91 s,
        // spikes at 2.91 s, and the exit at 4.44 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        #region 第一击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.67f));

        #region 第二击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.91f));

        #region 第三击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));

        #region 结束状态

        // _地刺 is one object held by the boss, moved to the boss's position and reused rather than
        // instantiated; combo 4 uses the same object.
        _Mono_夜叉王._地刺.transform.position = _Mono.transform.position;
        // Damage here comes from the 地刺 coefficient, not from the hit component's value.
        _Mono_夜叉王._地刺.F_设置伤害(_Mono._Data._Atk * 地刺._伤害系数);
        _Mono_夜叉王._地刺.F_地刺出现_1();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.53f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// The first two hits scale their lunge speed by distance and slow it in two steps; the third
    /// is a fixed lunge at 28 with 三连挥刃 damage.
    /// </summary>
    IEnumerator Cor_攻击_跳斩慢踢挥刃()
    {
        #region 开始状态

        // 动画
        _Ani.Play("跳斩慢踢挥刃", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳斩._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        #region 第一击

        // 追击目标路径
        float 距离 = Vector2.Distance(_Data._Pos_追击目标位置, _Mono.transform.position);
        // The first hit reuses the direction set at the combo's start without re-aiming. At
        // distance 25 its speed goes 58, 46, 34; at 15 it goes 48, 40, 32; at 10 or less it goes
        // 36, 30, 24. Each speed is held for 0.08, 0.08 and 0.18 s respectively.
        float 初速度 = 36, 减速参数 = 6;

        if (距离 > 20) 减速参数 = 12;
        else if (距离 > 10) 减速参数 = 8;

        if (距离 > 20) 初速度 = 58;
        else if (距离 > 10) 初速度 = 48;

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 初速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        _Rb2D.velocity = _攻击方向 * (初速度 - 减速参数);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        _Rb2D.velocity = _攻击方向 * (初速度 - 减速参数 * 2);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.18f));

        #endregion

        #region 第二击

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.07f));

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 慢踢._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 慢踢._击退力度;

        // 停止追击
        F_更新攻击方向();

        // The second hit uses tighter thresholds of 16 and 8 and a base slowdown of 5. At distance
        // 12 its speed goes 48, 40, 32; at 8 or less it goes 36, 31, 26.
        距离 = Vector2.Distance(_Data._Pos_追击目标位置, _Mono.transform.position);
        初速度 = 36;
        减速参数 = 5;

        if (距离 > 16) 减速参数 = 12;
        else if (距离 > 8) 减速参数 = 8;

        if (距离 > 16) 初速度 = 58;
        else if (距离 > 8) 初速度 = 48;

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 初速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        _Rb2D.velocity = _攻击方向 * (初速度 - 减速参数);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        _Rb2D.velocity = _攻击方向 * (初速度 - 减速参数 * 2);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.18f));

        #endregion

        #region 第三击

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.26f));

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连挥刃._伤害系数;
        // Damage switches back to the 三连挥刃 values for the closing slash.
        _Mono组件._C_攻击判断._击退力度 = 三连挥刃._击退力度;

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 28;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.81f));

        // Reached 2.82 s after the combo starts.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Three lunges at 24 use 三连爪击 values. The kick values set before the fourth hit carry into the
    /// fifth, which lunges at 28 instead of 18.
    /// </summary>
    IEnumerator Cor_攻击_三连爪击踢腿二连()
    {
        #region 开始状态

        // 动画
        _Ani.Play("三连爪击踢腿二连", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连爪击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 三连爪击._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        #region 第一击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));

        #region 第二击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.63f));

        #region 第三击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.62f));

        #region 第四击

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 踢腿二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 踢腿二连._击退力度;

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 18;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.67f));

        #region 第五击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 28;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));

        // Reached 3.49 s after the combo starts.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Six lunges at 24, all with 六连挥刃 damage, then the shared spikes with 二连地刺 damage through
    /// F_地刺出现_2.
    /// </summary>
    IEnumerator Cor_攻击_六连挥刃二连地刺()
    {
        #region 开始状态

        // 动画
        _Ani.Play("六连挥刃二连地刺", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 六连挥刃._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 六连挥刃._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));

        #region 第一击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.75f));

        #region 第二击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));

        #region 第三击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        #region 第四击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.92f));

        #region 第五击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.37f));

        #region 第六击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 24;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));

        #region 结束状态

        _Mono_夜叉王._地刺.transform.position = _Mono.transform.position;
        _Mono_夜叉王._地刺.F_设置伤害(_Mono._Data._Atk * 二连地刺._伤害系数);

        _Mono_夜叉王._地刺.F_地刺出现_2();

        #endregion

        // This tail makes the combo the longest of the eight, about 8.23 s in total.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(3.23f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_攻击_四连炎刃刀光()
    {
        #region 开始状态

        // 动画
        _Ani.Play("四连炎刃刀光", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 四连飞刃._伤害系数;
        // Set before any orb fires, so each of the four orbs gets _Data._Atk times the 四连飞刃
        // coefficient, e.g. 40 × 0.5 = 20.
        _Mono组件._C_攻击判断._击退力度 = 四连飞刃._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        #region 击

        F_更新攻击方向();
        // Each shot re-aims, steps forward at speed 8 and fires an orb along that same direction.
        _Rb2D.velocity = _攻击方向 * 8;

        F_发射弓箭(_攻击方向);

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        #region 击

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;

        F_发射弓箭(_攻击方向);

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.83f));

        #region 击

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;

        F_发射弓箭(_攻击方向);

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

        #region 击

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;

        F_发射弓箭(_攻击方向);

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.59f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_攻击_三连长刃横扫斩()
    {
        #region 开始状态

        // 动画
        _Ani.Play("三连长刃横扫斩", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连横扫斩._伤害系数;
        // Three sweeps at 15 share these values; the combo ends after 2.72 s.
        _Mono组件._C_攻击判断._击退力度 = 三连横扫斩._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.62f));

        #region 第一击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 15;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

        #region 第二击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 15;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.56f));

        #region 第三击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 15;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.96f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_攻击_五连长刃横扫斩()
    {
        #region 开始状态

        // 动画
        _Ani.Play("五连长刃横扫斩", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 五连横扫斩._伤害系数;
        // Five sweeps at 18 share these values; the combo ends after 4.83 s.
        _Mono组件._C_攻击判断._击退力度 = 五连横扫斩._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

        #region 第一击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 18;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.92f));

        #region 第二击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 18;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.83f));

        #region 第三击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 18;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.87f));

        #region 第四击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 18;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));

        #region 第五击

        // 停止追击
        F_更新攻击方向();

        // 启动攻击
        _Rb2D.velocity = _攻击方向 * 18;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.83f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_攻击_突刺横扫斩()
    {
        #region 开始状态

        // 动画
        _Ani.Play("突刺横扫斩", 0, 0);

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 突刺._伤害系数;
        // Only the first thrust uses 突刺 values; the second hit sets 横扫斩 values, and the third, at
        // speed 12, keeps them.
        _Mono组件._C_攻击判断._击退力度 = 突刺._击退力度;

        // 设置行为参数 
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        #region 第一击

        // 停止追击
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));

        #region 第二击

        // 设置攻击参数     伤害
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 横扫斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 横扫斩._击退力度;
        
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.37f));

        #region 第三击

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 12;

        #endregion

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.08f));

        // Reached 2.2 s after the combo starts, the shortest of the eight.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
