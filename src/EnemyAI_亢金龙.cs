/*
 * Defines the 亢金龙 boss: the MonoBehaviour registers its states, spawns lightning balls and handles
 * hits, while the chase and attack states drive it through the shared state machine. The attack
 * state runs one move per entry as a coroutine on the boss component and then switches to 站立,
 * whose exit undoes any collider, body type, drag, alpha and hit-range changes the move left
 * behind. Once health falls to 56% or less, BeAttack sets _解锁特效攻击, and every move then checks that
 * flag to add extra falling lightning and electric circles at the boss's anchor transforms.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyAI_亢金龙 : EnemyAI_Boss
{
    public override Enum_对话 _对话类型_死亡 => Enum_对话.击败亢金龙;

    /// <summary>
    /// Lightning ball move data, loaded in F_添加状态; F_Ani_生成雷球 reads it, so F_添加状态 must run first.
    /// </summary>
    DataInfo_Enemy招式数值 雷球;
    public List<Transform> _Tsf_三连大落雷;
    public List<Transform> _Tsf_三连1_大落雷;
    public List<Transform> _Tsf_三连2_大落雷;
    public List<Transform> _Tsf_三连3_大落雷;
    public List<Transform> _Tsf_四角;
    public Transform _Tsf_龙息_雷球;
    public Transform _Tsf_攻击位置_方;

    public C_弹道 _C_弹道_雷球_Prefab;
    public C_弹道 _C_龙息_雷球_Prefab;
    public C_攻击判断 _C_小落雷_Prefab;
    public C_攻击判断 _C_大落雷_Prefab;
    public C_攻击判断 _C_电圈_Prefab;

    public bool _解锁特效攻击;
    /// <summary>
    /// Registers the five states, clears the phase flag so the boss starts without the extra
    /// attacks, and loads the lightning ball data.
    /// </summary>
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(this._Data));

        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState亢金龙_追击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_亢金龙_攻击().Init(this._Data));

        _解锁特效攻击 = false;

        雷球 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_雷球);
    }

    public void F_Ani_Play_SFX_敲地()
    {
        AudioManager.Instance.F_Play_SFX_敲地();
    }


    public void F_Ani_生成雷球()
    {
        // Before the phase flag is set this does nothing.
        if (_解锁特效攻击)
        {
            C_弹道 新雷球 = Instantiate(_C_弹道_雷球_Prefab, _Tsf_龙息_雷球.position, Quaternion.identity);
            // Damage scales with attack: a coefficient of 1.5 at _Atk 20 gives 30.
            新雷球._伤害 = 雷球._伤害系数 * _Data._Atk;
            Vector2 方向 = _Tsf_攻击位置_方.position - _Tsf_龙息_雷球.position;
            float 距离 = 方向.magnitude;
            Vector2 方向_normalized = 方向 / 距离;
            // Aims from the breath point toward _Tsf_攻击位置_方 and passes twice their distance, so
            // points 5 apart give a destroy distance of 10.
            新雷球.F_Init_按距离销毁(方向_normalized, 距离 * 2);
            AudioManager.Instance.F_Play_SFX_小电流();
        }
    }

    #region 重写 - 受击


    public override void BeAttack(AttackInfo attackInfo)
    {
        // Dead or 虚幻 bosses ignore hits entirely: no damage, flash or knockback.
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        Debug.LogWarning($"<<{name}>>被攻击<<{attackInfo.atk_生命}>>");

        // Resets drag to its start value so the knockback velocity set below is damped the usual
        // way.
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;


        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;

        // Stops a running flash before restarting it, so rapid hits restart the colour change
        // instead of stacking coroutines.
        if (_Cor_受击变色 != null) StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);

        // One-way switch: with _MaxHP 1000 it turns on at 560 or less, and nothing here clears it;
        // only F_添加状态 resets it.
        if (!_解锁特效攻击 && _Data._Curr生命 <= _Data._MaxHP * 0.56f)
        {
            _解锁特效攻击 = true;
        }

        // Zero or below grants kill experience and switches to 死亡; otherwise the boss is only
        // pushed and keeps its current state, as this override never enters 受击.
        if (_Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(_Data._击杀经验值);
            ChangeState(EnemyStateName_Type.死亡);
        }
        else
        {
            // Horizontal push away from the hit point at 60% of the knockback: force 10 with the
            // boss right of the hit gives (6, 0); equal x counts as left, giving (-6, 0).
            _Data._Mono组件._Rb2D.velocity = _BeAttack_击退力度 * 0.6f * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
        }
    }
    #endregion
}



/// <summary>
/// Reuses the generic boss chase with its own move speed and an entry dialogue.
/// </summary>
public class EnemyState亢金龙_追击 : EnemyState_Boss_追击
{
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        // Set after base.Init so this speed replaces whatever the base assigns.
        _MoveSpeed = 18;

        return this;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // The pre-fight dialogue fires on every entry until the dialogue check for 3002 returns
        // true.
        if (!MyDataManager.Instance.F_判断对话(3002))
        {
            UIManager.Instance.F_触发对话(Enum_对话.亢金龙前置对话);
        }
    }
}
#region [-----亢金龙 攻击-----]

/// <summary>
/// Each entry runs exactly one move to completion, then hands back to 站立.
/// </summary>
public class EnemyState_亢金龙_攻击 : EnemyState_Boss
{
    /// <summary>
    /// Cast from the state data in Init; the cast throws if this state gets data for another enemy
    /// type.
    /// </summary>
    private EnemyAI_亢金龙 _Mono_亢金龙;
    private int _攻击序号 = 10;

    #region 参数
    private DataInfo_Enemy招式数值 电疗针;
    private DataInfo_Enemy招式数值 小落雷;
    private DataInfo_Enemy招式数值 雷球;
    private DataInfo_Enemy招式数值 电场;
    private DataInfo_Enemy招式数值 大落雷;
    private DataInfo_Enemy招式数值 三连1;
    private DataInfo_Enemy招式数值 三连2;
    private DataInfo_Enemy招式数值 三连3;
    private DataInfo_Enemy招式数值 X;
    private DataInfo_Enemy招式数值 自爆;
    private DataInfo_Enemy招式数值 电圈;

    private DataInfo_Enemy招式数值 龙车;
    private DataInfo_Enemy招式数值 二连爪;
    private DataInfo_Enemy招式数值 龙爪;
    private DataInfo_Enemy招式数值 龙尾;
    private DataInfo_Enemy招式数值 龙息;
    #endregion

    private Vector2 _目标位置;
    /// <summary>
    /// Set by F_更新攻击方向; every move reads it for its lunge velocity.
    /// </summary>
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;
    /// <summary>
    /// Drag at entry, put back in OnExit.
    /// </summary>
    private float _EnterDrag;

    /// <summary>
    /// Must run once before use: caches the boss component and every move's values from the enemy
    /// data.
    /// </summary>
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_亢金龙 = (EnemyAI_亢金龙)data._Mono;
        电疗针 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_电疗针);
        小落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_小落雷);
        雷球 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_雷球);
        电场 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_电场);
        大落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_大落雷);

        三连1 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_三连1);
        三连2 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_三连2);
        三连3 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_三连3);

        X = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_X);
        自爆 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_自爆);
        电圈 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_电圈);

        龙车 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_龙车);
        二连爪 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_二连);
        龙爪 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_龙爪);
        龙尾 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_龙尾);
        龙息 = MyDataManager.Instance._SOData_Enemy.F_招式数值(Enum_招式ID.亢金龙_龙息);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        // Stops a move left from an earlier entry so only one F_攻击 runs at a time.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _Cor_攻击 = _Mono组件.StartCoroutine(F_攻击());
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
    }

    /// <summary>
    /// Undoes what a move may change, so leaving mid-move, such as during 龙车 with the collider off
    /// and the body kinematic, still leaves the boss solid, visible and able to hit;
    /// StopAllCoroutines also ends spawn sequences moves start without waiting for.
    /// </summary>
    public override void OnExit()
    {
        _Data._Mono组件.StopAllCoroutines();
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._攻击范围.enabled = true;

        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// If the target is more than 20 units away or a ray toward it hits anything in layer mask
    /// 2048, the boss uses 龙车 to reach it; otherwise an integer roll of 1 to 5 (upper bound
    /// exclusive) gives each of the five moves, 龙车 included, a one in five chance.
    /// </summary>
    private IEnumerator F_攻击()
    {
        Vector2 方向 = _Data._Pos_追击目标位置 - _Mono.transform.position;
        float 距离 = 方向.magnitude;
        Vector2 方向_normalized = 方向 / 距离;

        if (距离 > 20 || Physics2D.Raycast(_Mono.transform.position, 方向_normalized, 距离, 2048))
        {
            yield return _Data._Mono组件.StartCoroutine(Cor_攻击_龙车());
        }
        else
        {
            _攻击序号 = UnityEngine.Random.Range(1, 6);
            switch (_攻击序号)
            {
                case 1: // ---- 二连
                    yield return _Data._Mono组件.StartCoroutine(Cor_攻击_二连());
                    break;
                case 2: // ---- 龙爪
                    yield return _Data._Mono组件.StartCoroutine(Cor_攻击_龙爪());
                    break;
                case 3: // ---- 龙尾
                    yield return _Data._Mono组件.StartCoroutine(Cor_攻击_龙尾());
                    break;
                case 4: // ---- 龙息
                    yield return _Data._Mono组件.StartCoroutine(Cor_攻击_龙息());
                    break;
                case 5: // ---- 龙车
                    yield return _Data._Mono组件.StartCoroutine(Cor_攻击_龙车());
                    break;

                default:
                    _攻击序号 = 1;
                    _攻击序号--;
                    break;
            }
            _攻击序号++;
        }
        // Switching to 站立 is what runs OnExit and restores physics and visuals.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Single strikes at the first three _Tsf_三连大落雷 points with 0.4 delays between them; the list
    /// needs at least three entries.
    /// </summary>
    private IEnumerator Cor_三连大落雷_old()
    {
        F_生成大落雷(_Mono_亢金龙._Tsf_三连大落雷[0].position);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        F_生成大落雷(_Mono_亢金龙._Tsf_三连大落雷[1].position);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        F_生成大落雷(_Mono_亢金龙._Tsf_三连大落雷[2].position);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }

    /// <summary>
    /// Damage is the 大落雷 coefficient times _Atk, with the move's knockback, and the strike sound
    /// plays each time.
    /// </summary>
    private void F_生成大落雷(Vector2 pos)
    {
        var 落雷_P = Object.Instantiate(_Mono_亢金龙._C_大落雷_Prefab, pos, Quaternion.identity);
        落雷_P._伤害 = 大落雷._伤害系数 * _Data._Atk;
        落雷_P._击退力度 = 大落雷._击退力度;
        AudioManager.Instance.F_Play_SFX_大落雷();
    }

    /// <summary>
    /// Like F_生成大落雷 but flagged as ground damage and silent.
    /// </summary>
    private void F_生成电圈(Vector2 pos)
    {
        var 电圈_P = Object.Instantiate(_Mono_亢金龙._C_电圈_Prefab, pos, Quaternion.identity);
        电圈_P._伤害 = 电圈._伤害系数 * _Data._Atk;
        电圈_P._击退力度 = 电圈._击退力度;
        电圈_P._是地面伤害 = true;
    }

    /// <summary>
    /// Three waves, each striking every point of its own list at once, with a 0.4 delay after each;
    /// an empty list just means no strikes in that wave.
    /// </summary>
    private IEnumerator Cor_三连大落雷()
    {
        foreach (Transform tsf in _Mono_亢金龙._Tsf_三连1_大落雷)
        {
            F_生成大落雷(tsf.position);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        foreach (Transform tsf in _Mono_亢金龙._Tsf_三连2_大落雷)
        {
            F_生成大落雷(tsf.position);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        foreach (Transform tsf in _Mono_亢金龙._Tsf_三连3_大落雷)
        {
            F_生成大落雷(tsf.position);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }

    /// <summary>
    /// Waits one frame, puts a circle at the attack point, 0.3 later strikes all corner points, and
    /// 0.2 after that puts circles on those same points.
    /// </summary>
    private IEnumerator Cor_生成电圈和四角落雷()
    {
        yield return null;
        F_生成电圈(_Mono_亢金龙._Tsf_攻击位置_方.position);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        // Corner positions are copied first so the circles land exactly where the strikes did,
        // even if the transforms move during the wait.
        List<Vector2> poss = new List<Vector2>();
        foreach (Transform tsf in _Mono_亢金龙._Tsf_四角)
        {
            poss.Add(tsf.position);
        }
        foreach (Vector2 pos in poss)
        {
            F_生成大落雷(pos);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        foreach (Vector2 pos in poss)
        {
            F_生成电圈(pos);
        }
    }

    /// <summary>
    /// Phase-two extra: 10% the three-wave strike, 90% the circle and corner strikes; both run
    /// alongside the move without it waiting, and OnExit stops them if still running.
    /// </summary>
    public void F_生成特效攻击()
    {
        if (Random.value < 0.1f)
        {
            _Data._Mono组件.StartCoroutine(Cor_三连大落雷());
        }
        else
        {
            _Data._Mono组件.StartCoroutine(Cor_生成电圈和四角落雷());
        }
    }

    /// <summary>
    /// Re-reads the target and flips the sprite through localScale x; a direction with x of exactly
    /// 0 faces left.
    /// </summary>
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 当前 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 当前).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }


    /// <summary>
    /// Two lunges whose delay arguments total 1.95 in either phase; strikes use the first
    /// _Tsf_三连大落雷 point, and phase two adds a strike after the first lunge and a circle after the
    /// last strike.
    /// </summary>
    private IEnumerator Cor_攻击_二连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_二连");
        // The shared hit check takes this move's damage and knockback before the animation, so
        // every contact during it uses 二连爪 values.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 二连爪._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 二连爪._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));

        // Uses the direction fixed at the start; the target is not re-read mid-move.
        _Rb2D.velocity = _攻击方向 * 40;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        if (_Mono_亢金龙._解锁特效攻击)
        {
            F_生成大落雷(_Mono_亢金龙._Tsf_三连大落雷[0].position);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        _Rb2D.velocity = _攻击方向 * 40;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        if (_Mono_亢金龙._解锁特效攻击)
        {
            Vector2 pos = _Mono_亢金龙._Tsf_三连大落雷[0].position;
            F_生成大落雷(pos);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
            F_生成电圈(pos);
        }
        else
        {
            F_生成大落雷(_Mono_亢金龙._Tsf_三连大落雷[0].position);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }

    /// <summary>
    /// 0.9 wind-up, lunge, then one extra: the phase-two random effect or a single strike at the
    /// first fixed point; delays total 1.95.
    /// </summary>
    private IEnumerator Cor_攻击_龙爪()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_龙爪");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龙爪._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龙爪._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.9f));

        _Rb2D.velocity = _攻击方向 * 40;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        if (_Mono_亢金龙._解锁特效攻击)
        {
            F_生成特效攻击();
        }
        else
        {
            F_生成大落雷(_Mono_亢金龙._Tsf_三连大落雷[0].position);
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.95f));
    }

    /// <summary>
    /// Slower lunge (30); before the threshold this move adds no lightning at all.
    /// </summary>
    private IEnumerator Cor_攻击_龙尾()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_龙尾");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龙尾._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龙尾._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));

        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        if (_Mono_亢金龙._解锁特效攻击)
        {
            F_生成特效攻击();
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.95f));
    }

    /// <summary>
    /// Longest wind-up (1.5); the lightning sequence is started, not awaited, so it overlaps the
    /// second lunge, with its last wave given 0.8 of delay against this move's remaining 1.0.
    /// </summary>
    private IEnumerator Cor_攻击_龙息()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_龙息");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龙息._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龙息._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.5f));

        _Rb2D.velocity = _攻击方向 * 40;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        if (_Mono_亢金龙._解锁特效攻击)
        {
            _Data._Mono组件.StartCoroutine(Cor_三连大落雷());
        }
        else
        {
            _Data._Mono组件.StartCoroutine(Cor_三连大落雷_old());
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        _Rb2D.velocity = _攻击方向 * 40;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
    }

    /// <summary>
    /// After the 1.05 vanish delay the boss loses its collider, turns kinematic and is placed at
    /// the world origin, which then serves as the reference for choosing a side.
    /// </summary>
    private IEnumerator Cor_攻击_龙车()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龙车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龙车._击退力度;

        F_更新攻击方向();

        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("身法_电花变小消失", 0, 0f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.05f));

        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Rb2D.bodyType = RigidbodyType2D.Kinematic;
        _Mono组件.transform.position = Vector2.zero;

        Vector2 身位置 = _Mono组件.transform.position;
        Vector2 目标位置 = _Data._Pos_追击目标位置;
        // From the origin, a target at x = 10 gives right, so a roll of 40 places the boss at (50,
        // target y); it then faces left and charges at 35 back across the target.
        Vector2 dir_目标后面方向 = 身位置.x > 目标位置.x ? Vector2.left : Vector2.right;
        float 随机距离 = Random.Range(30f, 50f);
        _Mono组件.transform.position = 目标位置 + dir_目标后面方向 * 随机距离;

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2(_攻击方向.x > 0 ? 1 : -1, 0) * 35;
        _Ani.Play("攻击_龙车");

        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._SR_Model.DOFade(1, 0.75f);

        // Phase two drops 10 circles 0.21 apart (2.1 in total), otherwise 3 circles 0.66 apart
        // (1.98), each at the attack point's current position as the boss moves.
        if (_Mono_亢金龙._解锁特效攻击)
        {
            for (int i = 0; i < 10; i++)
            {
                F_生成电圈(_Mono_亢金龙._Tsf_攻击位置_方.position);
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.21f));
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                F_生成电圈(_Mono_亢金龙._Tsf_攻击位置_方.position);
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.66f));
            }
        }

        _Mono组件._SR_Model.DOFade(0, 0.75f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        // The hit range stays off, like the collider, until OnExit turns both back on.
        _Mono组件._攻击范围.enabled = false;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        _Mono组件._SR_Model.SetAlpha(1);
        _Ani.Play("身法_小到大出现", 0, 0f);
        _Rb2D.velocity = Vector2.zero;

        目标位置 = _Data._Pos_追击目标位置;
        Vector2 随机方向 = Random.insideUnitCircle;
        随机距离 = Random.Range(4f, 8f);
        // Reappears 4 to 8 units from the target: at the hit point of a random ray in mask 2048,
        // or, if nothing is hit, that distance along the side picked earlier rather than along the
        // ray.
        var 射线 = Physics2D.Raycast(目标位置, 随机方向, 随机距离, 2048);
        if (射线)
        {
            _Mono组件.transform.position = 射线.point;
        }
        else
        {
            _Mono组件.transform.position = 目标位置 + dir_目标后面方向 * 随机距离;
        }

        // Dynamic again so the body takes part in physics during the final 0.8 delay.
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
    }
}

#endregion
