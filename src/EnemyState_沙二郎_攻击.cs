/*
 * Runs one boss attack per entry. On entry it zeroes velocity, saves the drag and starts one of
 * five attack coroutines, chosen with equal odds. Each coroutine writes damage (Atk × the move's
 * coefficient) and knockback into the shared attack-judgment component, plays its animation, then
 * alternates timed waits with velocity bursts toward the chase target. Each one finishes by
 * switching to 站立. OnExit stops any running coroutine and restores drag and layer collision, so an
 * interrupted attack leaves neither changed.
 */
using System;
using System.Collections;
using BELTELIO;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 沙二郎_攻击
/// </summary>
public class EnemyState_沙二郎_攻击 : EnemyState_Boss
{
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;
    /// <summary>
    /// The drag read on entry. It is put back after the dash and again on exit.
    /// </summary>
    private float _EnterDrag;

    /// <summary>
    /// Move values are looked up once in Init, by numeric id, from the enemy data asset.
    /// </summary>
    private DataInfo_Enemy招式数值 直升机;
    private DataInfo_Enemy招式数值 冲撞;
    private DataInfo_Enemy招式数值 二连锤;
    private DataInfo_Enemy招式数值 剑气;
    private DataInfo_Enemy招式数值 原地连砸;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        直升机 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(3001);
        冲撞 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(3002);
        二连锤 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(3003);
        剑气 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(3004);
        原地连砸 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(3005);

        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;

        F_攻击();
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        // Resetting here covers an exit that interrupts Cor_冲撞 between its collision toggle and
        // its own reset.
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
    }

    private void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            // Stops any earlier attack before the handle is overwritten, so two patterns never
            // drive the body at once.
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _目标位置 = _Data._Pos_追击目标位置;

        // The integer Random.Range excludes its upper bound, so the result is 0–4 with 1/5 odds
        // each and the default case is never reached.
        switch (Random.Range(0, 5))
        {
            case 0:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连锤());
                break;
            case 1:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_冲撞());
                break;
            case 2:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_原地连砸());
                break;
            case 3:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_横锤剑气());
                break;
            case 4:
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_直升机());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// 更新攻击方向
    /// </summary>
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 _当前位置 = _Mono.transform.position;
        // Normalized direction toward the freshly read target. If the target is on the boss, Unity
        // returns a zero vector and the burst does not move it.
        _攻击方向 = (_目标位置 - _当前位置).normalized;
        // Faces right only when the target is strictly to the right; x == 0 faces left.
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1f, 1f);
    }

    /// <summary>
    /// 二连锤
    /// </summary>
    /// <returns></returns>
    private IEnumerator Cor_二连锤()
    {
        Debug.LogError("Cor_二连锤");
        
        _Ani.Play("二连锤");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 二连锤._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 二连锤._击退力度;
        _Rb2D.velocity = Vector2.zero;

        // Each yield waits for the nested delay to finish. Here the waits total 0.45 + 1.5 + 0.55
        // = 2.5 s before returning to 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 20f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Cor_冲撞
    /// </summary>
    /// <returns></returns>
    private IEnumerator Cor_冲撞()
    {
        Debug.LogError("Cor_冲撞");
        _Ani.Play("冲撞_0");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 冲撞._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 冲撞._击退力度;
        _Rb2D.velocity = Vector2.zero;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        // For the 0.4 s dash, layer collision between 6 and 3 is ignored and drag is zero, so the
        // 45-speed velocity is not slowed. Both are undone after it.
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0;

        F_更新攻击方向();
        _Ani.Play("冲撞_1");
        _Rb2D.velocity = _攻击方向 * 45f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Rb2D.drag = _EnterDrag;
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 原地连砸
    /// </summary>
    /// <returns></returns>
    private IEnumerator Cor_原地连砸()
    {
        Debug.LogError("Cor_原地连砸");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 原地连砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 原地连砸._击退力度;

        int _val;
        // Yields 0 or 1. This picks the animation variant and the branch below: variant 0 ends
        // after 0.33 + 0.83 + 1 + 0.8 = 2.96 s, and variant 1 adds a fourth 40-speed burst for
        // 4.21 s.
        _val = Random.Range(0, 2);
        _Ani.Play("原地连砸_" + _val);
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.83f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 25f;

        if (_val == 0)
        {
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
        }
        else
        {
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.5f));

            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 40f;

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 横锤剑气
    /// </summary>
    /// <returns></returns>
    private IEnumerator Cor_横锤剑气()
    {
        Debug.LogError("Cor_横锤剑气");
        _Ani.Play("横锤剑气");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 剑气._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 剑气._击退力度;
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 10f;

        //剑气
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();

        float x = Mathf.Abs(_攻击方向.x);
        float y = Mathf.Abs(_攻击方向.y);
        // Limits the bolt's slope to |y| ≤ 0.33|x| by rescaling y, then normalizing. For example,
        // (0.6, 0.8) becomes (0.6, 0.198), which normalizes to about (0.95, 0.31).
        Vector2 _方向 = y < 0.33f * x ? _攻击方向 : new Vector2(_攻击方向.x, _攻击方向.y / y * 0.33f * x).normalized;

        GameObject.Instantiate(_Mono组件._C_弹道_剑气Prefab, _Mono.transform.position, Quaternion.identity)
            .F_Init(_方向, _Mono组件._C_攻击判断._伤害);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Cor_直升机
    /// </summary>
    /// <returns></returns>
    private IEnumerator Cor_直升机()
    {
        Debug.LogError("Cor_直升机");

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 直升机._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 直升机._击退力度;
        // Gives 3 or 4 spins of 0.55 s each before the finishing strike.
        int count = Random.Range(3, 5);
        for (int i = 0; i < count; i++)
        {
            // Passing normalized time 0 restarts the clip even though it is already playing from
            // the previous spin.
            _Ani.Play("直升机_0", 0, 0f);
            _Rb2D.velocity = Vector2.zero;

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 10f;

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        }

        Debug.LogError("Cor_直升机111");
        // Finishing strike: a slow 10-speed approach, then a 40-speed burst re-aimed 0.45 s later.
        _Ani.Play("直升机_1");
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 10f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 40f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
