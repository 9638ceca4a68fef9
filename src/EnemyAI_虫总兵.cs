/*
 * Defines a boss enemy, a lobbed needle projectile, and the boss's attack state. F_添加状态 registers
 * the boss's five FSM states. The attack state either runs a random combo or, when BeAttack has
 * set _触发格挡, a counter. Each move coroutine follows the same pattern: play its animation, set
 * damage and knockback on _C_攻击判断, stop, aim, wait out a windup, lunge, then wait out a recovery.
 * The boss and the state share three fields, _格挡架势, _触发格挡 and _格挡次数: the state opens the guard
 * windows and BeAttack reads them. The needle moves its root in a straight line while its sprite
 * child arcs up and down, then fades out and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyAI_虫总兵 : EnemyAI_Boss
{
    public override Enum_对话 _对话类型_见面 => Enum_对话.虫总兵前置对话;

    /// <summary>
    /// When true, Cor_攻击 ignores the random pick and uses _固定出招序号 instead.
    /// </summary>
    public bool _开启固定出招;//debug

    /// <summary>
    /// Every state is initialised with the same _Data, and the guard fields are reset so the boss
    /// starts outside any guard window.
    /// </summary>
    public override void F_添加状态()
    {
        //添加状态
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击(10f).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_虫总兵_攻击().Init(_Data));

        _格挡架势 = false;
        _触发格挡 = false;
        _格挡次数 = 0;
    }
    /// <summary>
    /// Only has an effect when _开启固定出招 is set, and it must match a case label in Cor_攻击. The
    /// default of 1 falls into the default case, so that combo does nothing and the state goes
    /// straight back to 站立.
    /// </summary>
    public int _固定出招序号 = 1;//debug
    /// <summary>
    /// F_发射弓箭 instantiates this prefab once for each needle.
    /// </summary>
    public EnemyAI_虫总兵_梨花针 _投射物Prefab; //梨花针
    /// <summary>
    /// Each needle spawns within a radius of 0.5 around this transform's position.
    /// </summary>
    public Transform _Tsf_梨花针;
    /// <summary>
    /// True only during the timed guard windows in Cor_攻击_格挡 and Cor_攻击_触发格挡, and BeAttack reads it
    /// to decide whether a hit is countered.
    /// </summary>
    public bool _格挡架势;
    /// <summary>
    /// Set by BeAttack and read by OnEnter to choose the counter branch. Cor_攻击_触发格挡 clears it
    /// first, so the next entry runs a normal combo unless another hit sets it again.
    /// </summary>
    public bool _触发格挡;
    /// <summary>
    /// Counts counters since the last Cor_攻击_格挡, which resets it to 0. The third counter triggers
    /// the fast finishing chain.
    /// </summary>
    public int _格挡次数;
    public override void BeAttack(AttackInfo attackInfo)
    {
        //如果有僵直并且处于格挡架势
        Debug.LogError($"attackInfo.atk_有僵直:{attackInfo.atk_有僵直},_格挡架势:{_格挡架势}");
        // A hit that has 有僵直 and lands while the boss is not 被定 and is in a guard window is
        // absorbed. The base damage handling is skipped and the attack state is requested with the
        // counter flag raised.
        if (!_Is被定 && attackInfo.atk_有僵直 && _格挡架势)
        {
            _触发格挡 = true;
            ChangeState(EnemyStateName_Type.攻击);
            return;
        }
        // Every other hit goes through the normal enemy hit handling.
        base.BeAttack(attackInfo);
    }
}
/// <summary>
/// The root transform travels linearly to the target, and the _SR_Model child carries the vertical
/// arc and the facing rotation.
/// </summary>
public class EnemyAI_虫总兵_梨花针 : C_弹道
{

    [SerializeField] protected SpriteRenderer _SR_Model;
    private bool _有伤害;
    private bool _开启旋转;
    /// <summary>
    /// The sprite's world position from the previous physics step, used to derive its heading.
    /// </summary>
    private Vector2 _Pos_上一帧位置;
    /// <summary>
    /// Start runs after F_Init, which is called right after Instantiate, so it resets _有伤害 to false
    /// and turns the collider off. FixedUpdate turns it back on later.
    /// </summary>
    void Start()
    {
        _有伤害 = false;
        _Col2D.enabled = false;
    }
    void FixedUpdate()
    {
        // The collider is switched on once the sprite's local height is under 2. This check only
        // runs while _有伤害 is false, so after that the collider stays on until the landing callback
        // disables it.
        if (_有伤害 == false && _SR_Model.transform.localPosition.y < 2f)
        {
            _有伤害 = true;
            _Col2D.enabled = true;
        }

        if (_开启旋转)
        {
            Vector2 当前位置 = _SR_Model.transform.position;
            Vector2 移动方向 = 当前位置 - _Pos_上一帧位置;
            // A squared threshold of 0.01 means a move of less than 0.1 units in a step keeps the
            // previous heading instead of normalising a near-zero vector.
            if (移动方向.sqrMagnitude > 0.01f)
            {
                // Pointing the sprite's x axis along its motion makes the needle face the way it
                // travels along the arc.
                _SR_Model.transform.right = 移动方向.normalized;
            }
            _Pos_上一帧位置 = 当前位置;
        }
    }
    /// <summary>
    /// The tweens on both transforms are killed so their OnComplete callbacks cannot fade or
    /// destroy an object that is already gone.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        _SR_Model.transform.DOKill(false);//杀死Tweener
        this.transform.DOKill(false);//杀死Tweener
    }

    /// <summary>
    /// The flight time is distance divided by _speed, and the rise and fall each take half of it,
    /// so the sprite lands as the root arrives. Example: 12 units at _speed 10 gives 1.2 s of
    /// flight, a rise of clamp(6, 2, 8) = 6 over 0.6 s, and a fall to 0.2 over 0.6 s. At 20 units
    /// the height caps at 8.
    /// </summary>
    public override void F_Init(Vector2 目标点, float 伤害)
    {
        _有伤害 = true;
        _Pos_上一帧位置 = _SR_Model.transform.position;
        _开启旋转 = true;
        Vector2 当前点 = this.transform.position;
        Vector2 方向 = 目标点 - 当前点;
        float 当前距离 = 方向.magnitude;
        Vector2 方向向量 = 方向 / 当前距离;
        float 目标飞行时间 = 当前距离 / _speed;
        float 上升时间 = 目标飞行时间 / 2;
        float 上升距离 = Mathf.Clamp(当前距离 / 2, 2, 8);
        this.transform.DOMove(目标点, 目标飞行时间).SetEase(Ease.Linear);
        _SR_Model.transform.DOLocalMoveY(上升距离, 上升时间).SetEase(Ease.OutSine).OnComplete(() =>
        {
            _SR_Model.transform.DOLocalMoveY(0.2f, 上升时间).SetEase(Ease.InSine).OnComplete(() =>
            {
                // On landing the needle stops rotating and loses its collider, then fades over
                // 0.75 s and destroys itself.
                _开启旋转 = false;
                _Col2D.enabled = false;
                _SR_Model.DOFade(0, 0.75f).OnComplete(() => { Destroy(this.gameObject); });
            });
        });
        _伤害 = 伤害;
    }
}
public class EnemyState_虫总兵_攻击 : EnemyState_Boss
{
    private EnemyAI_虫总兵 _Mono_虫总兵;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast throws InvalidCastException unless data._Mono is an EnemyAI_虫总兵.
        _Mono_虫总兵 = (EnemyAI_虫总兵)data._Mono;

        // Move data is loaded once by ids 18001 to 18010. Each coroutine multiplies _Atk by the
        // move's _伤害系数 to get its damage.
        十字斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18001);
        重砸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18002);
        旋风斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18003);
        气刃斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18004);
        左横斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18005);
        右横斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18006);
        上挑 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18007);
        单手斜斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18008);
        弹反 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18009);
        梨花针 = MyDataManager.Instance._SOData_Enemy.F_招式数值(18010);

        return base.Init(data);
    }
    DataInfo_Enemy招式数值 十字斩;
    DataInfo_Enemy招式数值 重砸;
    DataInfo_Enemy招式数值 旋风斩;
    DataInfo_Enemy招式数值 气刃斩;
    DataInfo_Enemy招式数值 左横斩;
    DataInfo_Enemy招式数值 右横斩;
    DataInfo_Enemy招式数值 上挑;
    DataInfo_Enemy招式数值 单手斜斩;
    DataInfo_Enemy招式数值 弹反;
    DataInfo_Enemy招式数值 梨花针;

    Vector2 _目标位置;
    Vector2 _攻击方向;
    /// <summary>
    /// Drag is saved on entry so OnExit can restore it.
    /// </summary>
    float _EnterDrag;

    bool _跟随移动;
    Vector2 _MoveDirSpeed;

    public override void OnUpdate()
    {
        if (_跟随移动)
        {
            // The lerp factor is deltaTime × 10.9, which is about 0.18 at 60 fps. Each frame
            // closes roughly 18% of the gap to _MoveDirSpeed.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
    }
    public override void OnEnter()
    {
        _跟随移动 = false;
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        _Mono_虫总兵._格挡架势 = false;

        // Stopping coroutines first ensures that a combo still running cannot overlap a freshly
        // started counter.
        _Data._Mono组件.StopAllCoroutines();

        if (_Mono_虫总兵._触发格挡)
        {
            _Mono组件.StartCoroutine(Cor_攻击_触发格挡());
        }
        else
        {
            _Mono组件.StartCoroutine(Cor_攻击());
        }
    }
    /// <summary>
    /// Physics is restored no matter which move was running: body type, the self collider, drag,
    /// and collisions between layer 6 and layers 3 and 10. The running combo is stopped, so its
    /// closing ChangeState never runs.
    /// </summary>
    public override void OnExit()
    {
        _Data._Mono组件.StopAllCoroutines();
        _跟随移动 = false;

        _Mono_虫总兵._格挡架势 = false;
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }

    int _攻击序号 = 10;
    /// <summary>
    /// Holds 14 combo ids and GetRandom picks one of them. Any id added here needs a matching case
    /// in Cor_攻击.
    /// </summary>
    List<int> _出招序号表 = new List<int>() { 10, 11, 12, 20, 21, 22, 30, 31, 32, 50, 51, 52, 53, 54 };

    /// <summary>
    /// Each yield waits for the child move to finish, so the moves in a combo play strictly one
    /// after another. The state returns to 站立 only after the whole chain completes.
    /// </summary>
    IEnumerator Cor_攻击()
    {
        _攻击序号 = _出招序号表.GetRandom();

        //debug
        if (_Mono_虫总兵._开启固定出招) _攻击序号 = _Mono_虫总兵._固定出招序号;

        switch (_攻击序号)
        {
            case 10:
                yield return _Mono组件.StartCoroutine(Cor_攻击_十字斩());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 11:
                yield return _Mono组件.StartCoroutine(Cor_攻击_十字斩());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                break;
            case 12:
                yield return _Mono组件.StartCoroutine(Cor_攻击_十字斩());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 20:
                yield return _Mono组件.StartCoroutine(Cor_攻击_左砍());
                yield return _Mono组件.StartCoroutine(Cor_攻击_右砍());
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_下挑劈());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 21:
                yield return _Mono组件.StartCoroutine(Cor_攻击_左砍());
                yield return _Mono组件.StartCoroutine(Cor_攻击_右砍());
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_下挑劈());
                // The trailing 重砸 plays 60% of the time.
                if (Random.value < 0.6f)
                    yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                break;
            case 22:
                yield return _Mono组件.StartCoroutine(Cor_攻击_左砍());
                yield return _Mono组件.StartCoroutine(Cor_攻击_右砍());
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_下挑劈());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                // The second trailing 重砸 plays 70% of the time.
                if (Random.value < 0.7f)
                    yield return _Mono组件.StartCoroutine(Cor_攻击_重砸());
                break;
            case 30:
                // If the guard window passes without a countered hit, the combo continues: 梨花针 30%
                // of the time, otherwise 斜劈气刃旋风斩. A countered hit re-enters the state and OnEnter
                // stops this chain.
                yield return _Mono组件.StartCoroutine(Cor_攻击_格挡());
                if (Random.value < 0.3f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_攻击_暴雨梨花针());
                }
                else
                {
                    yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                }
                break;
            case 31:
                yield return _Mono组件.StartCoroutine(Cor_攻击_格挡());
                yield return _Mono组件.StartCoroutine(Cor_攻击_暴雨梨花针());
                break;
            case 32:
                yield return _Mono组件.StartCoroutine(Cor_攻击_暴雨梨花针());
                break;
            case 50:
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 51:
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸_快速());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 52:
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_下挑劈());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 53:
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_重砸_快速());
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            case 54:
                yield return _Mono组件.StartCoroutine(Cor_攻击_上挑());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈());
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
                break;
            default:
                break;
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    /// <summary>
    /// Each needle takes whatever _伤害 _C_攻击判断 currently holds. Inside Cor_攻击_暴雨梨花针 that value comes
    /// from 梨花针.
    /// </summary>
    private void F_发射弓箭(Vector2 当前位置, Vector2 目标位置, bool 需要音效 = false)
    {
        if (需要音效)
            BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();
        var proj = MonoBehaviour.Instantiate(_Mono_虫总兵._投射物Prefab, 当前位置, Quaternion.identity);
        proj.F_Init(目标位置, _Mono组件._C_攻击判断._伤害);
    }

    /// <summary>
    /// The boss faces the target through the sign of localScale.x, and an x of exactly 0 faces
    /// left. If the target is on the boss's position, normalized returns the zero vector, so the
    /// lunge has no speed.
    /// </summary>
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 当前位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 当前位置).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// Aiming is repeated after the windup so the lunge tracks a target that moved meanwhile. The
    /// lunge runs at 26 units/s, and the next move zeroes the velocity. Total time is 0.5 + 0.416 =
    /// 0.916 s.
    /// </summary>
    IEnumerator Cor_攻击_十字斩()
    {
        _Ani.Play("攻击_十字斩", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 十字斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 十字斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.416f));//攻击后摇
    }
    IEnumerator Cor_攻击_重砸()
    {
        _Ani.Play("攻击_重砸", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 重砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 重砸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.41f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));//攻击后摇
    }
    /// <summary>
    /// Uses the 重砸 damage values with a windup cut from 0.41 s to 0.29 s.
    /// </summary>
    IEnumerator Cor_攻击_重砸_快速()
    {
        _Ani.Play("攻击_重砸_快速", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 重砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 重砸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.29f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.356f));//攻击后摇
    }
    /// <summary>
    /// Only reached from the counter chain, with 0.15 s windup and 0.15 s recovery.
    /// </summary>
    IEnumerator Cor_攻击_重砸_急速()
    {
        _Ani.Play("攻击_重砸_急速", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 重砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 重砸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));//攻击后摇
    }
    /// <summary>
    /// Takes its damage and knockback from the 旋风斩 data.
    /// </summary>
    IEnumerator Cor_攻击_斜劈()
    {
        _Ani.Play("攻击_斜劈", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 旋风斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.54f));//攻击后摇
    }
    /// <summary>
    /// Runs in two phases with one animation. After 0.3 s the damage switches to the 气刃斩 values for
    /// the remaining 1.36 s, for 2.16 s in total. The lunge velocity is not reset between the
    /// phases.
    /// </summary>
    IEnumerator Cor_攻击_斜劈气刃旋风斩()
    {
        _Ani.Play("攻击_斜劈气刃旋风斩", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 旋风斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));//攻击后摇

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 气刃斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 气刃斩._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.36f));//攻击后摇
    }
    /// <summary>
    /// Same two phases with a 0.29 s windup and a 1.07 s tail, used only by the counter chain.
    /// </summary>
    IEnumerator Cor_攻击_斜劈气刃旋风斩_急速()
    {
        _Ani.Play("攻击_斜劈气刃旋风斩", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 旋风斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.29f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));//攻击后摇

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 气刃斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 气刃斩._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.07f));//攻击后摇
    }
    IEnumerator Cor_攻击_左砍()
    {
        _Ani.Play("攻击_左砍", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 左横斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 左横斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.16f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.37f));//攻击后摇
    }
    IEnumerator Cor_攻击_右砍()
    {
        _Ani.Play("攻击_右砍", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 右横斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 右横斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.16f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));//攻击后摇
    }
    IEnumerator Cor_攻击_上挑()
    {
        _Ani.Play("攻击_上挑", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 上挑._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 上挑._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.16f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));//攻击后摇
    }
    /// <summary>
    /// A shorter version of 上挑 with 0.12 s windup and 0.28 s recovery, used only by the counter
    /// chain.
    /// </summary>
    IEnumerator Cor_攻击_上挑_急速()
    {
        _Ani.Play("攻击_上挑", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 上挑._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 上挑._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.12f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.28f));//攻击后摇
    }
    /// <summary>
    /// Takes its damage and knockback from the 单手斜斩 data.
    /// </summary>
    IEnumerator Cor_攻击_下挑劈()
    {
        _Ani.Play("攻击_下挑劈", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 单手斜斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 单手斜斩._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));//攻击前摇

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.34f));//攻击后摇
    }
    /// <summary>
    /// Fires 25 needles 0.03 to 0.05 s apart, so the volley lasts about 0.75 to 1.25 s plus windup
    /// and recovery.
    /// </summary>
    IEnumerator Cor_攻击_暴雨梨花针()
    {
        _Ani.Play("攻击_暴雨梨花针", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 梨花针._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 梨花针._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));//攻击前摇

        for (int i = 0; i < 25; i++)
        {
            Vector2 spawnPos = _Mono_虫总兵._Tsf_梨花针.position;
            spawnPos += UnityEngine.Random.insideUnitCircle * 0.5f;

            // Targets are offset from the boss's own position, not the player's. The facing
            // direction is rotated by a random -15 to 15 and stretched 2.5 to 18 units.
            Vector2 target = _Mono组件.transform.position;
            Vector2 dir = _Mono.transform.localScale.x >= 0 ? Vector2.right : Vector2.left;
            Vector2 randomDir = dir.Rotate(Random.Range(-15f, 15f));
            F_发射弓箭(spawnPos, target + randomDir * Random.Range(2.5f, 18), false);

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(Random.Range(0.03f, 0.05f)));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));//攻击后摇
    }
    /// <summary>
    /// Opens a guard window of 1.5 to 2.5 s and resets the counter count. A qualifying hit in that
    /// window interrupts this coroutine through BeAttack and OnEnter.
    /// </summary>
    IEnumerator Cor_攻击_格挡()
    {
        //一直持续到被击中后反击
        _Mono_虫总兵._格挡次数 = 0;
        _Mono_虫总兵._格挡架势 = true;
        _Ani.Play("攻击_格挡", 0, 0f);
        // Damage is set from 重砸 during the guard, so contact damage is active while guarding.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 重砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 重砸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(Random.Range(1.5f, 2.5f)));//攻击前摇
        _Mono_虫总兵._格挡架势 = false;
    }
    IEnumerator Cor_攻击_触发格挡()
    {
        _Mono_虫总兵._触发格挡 = false;
        _Mono_虫总兵._格挡次数++;
        _Ani.Play("攻击_触发格挡", 0, 0f);

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 重砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 重砸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        // The first two counters reopen the guard, so further hits can chain more counters. The
        // third counter skips the guard and runs the fast 重砸, 上挑 and 斜劈气刃旋风斩 chain.
        if (_Mono_虫总兵._格挡次数 >= 3)
        {
            _Mono_虫总兵._格挡架势 = false;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));//攻击前摇
            yield return _Mono组件.StartCoroutine(Cor_攻击_重砸_急速());
            yield return _Mono组件.StartCoroutine(Cor_攻击_上挑_急速());
            yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩_急速());
        }
        else
        {
            _Mono_虫总兵._格挡架势 = true;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(Random.Range(1.5f, 2.5f)));//攻击前摇
            _Mono_虫总兵._格挡架势 = false;
            // After an uninterrupted reopened guard, 梨花针 follows 66% of the time and 斜劈气刃旋风斩
            // otherwise.
            if (Random.value < 0.66f)
            {
                yield return _Mono组件.StartCoroutine(Cor_攻击_暴雨梨花针());
            }
            else
            {
                yield return _Mono组件.StartCoroutine(Cor_攻击_斜劈气刃旋风斩());
            }
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
