/*
 * Runs one randomly chosen chain of punches each time the attack state is entered, then returns to
 * standing. OnEnter clears velocity, stops any earlier chain, sets the hit checker's damage from
 * the attack stat and starts Cor_攻击. Cor_攻击 runs the punch coroutines back to back, each waiting
 * on the last. The punches share 目标位置 and 攻击方向 through F_更新攻击方向. OnExit stops the chain, restores
 * the starting drag and turns collision between layers 6 and 3 back on.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Attack state: a random chain of punches, with horizontal lunges for the single punch.
/// </summary>
public class EnemyState_监院僧_攻击 : EnemyState_狼剑客
{
    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;

        //重置Cor
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        //开始攻击
        _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击());
    }
    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        _Rb2D.drag = _Data._StartDrag;

        //启用碰撞
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 自己位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 自己位置).normalized;

        //更改朝向
        float _缩放的大小 = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 * _缩放的大小 : -1 * _缩放的大小, 1 * _缩放的大小, 1 * _缩放的大小);
    }

    public override void OnUpdate()
    {

    }
    #region 攻击状态方法
    IEnumerator Cor_攻击()
    {
        // One roll picks the chain. Below 0.3 (30%) gives one punch, 0.3 to 0.5 (20%) four
        // punches, 0.5 to 0.75 (25%) a one-two, and the rest (25%) a one-two plus the fast punch.
        // For example, 0.6 plays 一拳 then 二拳.
        float 随机值 = Random.value;
        if (随机值 < 0.3f)
        {
            yield return _Mono组件.StartCoroutine(Cor_一拳());
        }
        else if (随机值 < 0.5f)
        {
            yield return _Mono组件.StartCoroutine(Cor_一拳());
            yield return _Mono组件.StartCoroutine(Cor_二拳());
            yield return _Mono组件.StartCoroutine(Cor_一拳());
            yield return _Mono组件.StartCoroutine(Cor_二拳());
        }
        else if (随机值 < 0.75f)
        {
            yield return _Mono组件.StartCoroutine(Cor_一拳());
            yield return _Mono组件.StartCoroutine(Cor_二拳());
        }
        else
        {
            yield return _Mono组件.StartCoroutine(Cor_一拳());
            yield return _Mono组件.StartCoroutine(Cor_二拳());
            yield return _Mono组件.StartCoroutine(Cor_一拳_快());
        }

        // Runs only after the last punch's wait ends, because an earlier exit stops this coroutine
        // in OnExit.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_一拳()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_1");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        // Re-aims after the wind-up, so the lunge follows where the target moved during the 0.5s.
        F_更新攻击方向();
        // Lunges only along x by the facing sign, so the punch never rises or falls toward the
        // target.
        _Rb2D.velocity = new Vector2(_攻击方向.x > 0 ? 1 : -1, 0) * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.75f));
    }

    IEnumerator Cor_一拳_快()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_1_快");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        F_更新攻击方向();
        // The fast punch winds up in 0.15s instead of 0.5s and lunges at 30 instead of 20.
        _Rb2D.velocity = new Vector2(_攻击方向.x > 0 ? 1 : -1, 0) * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.9f));
    }

    IEnumerator Cor_二拳()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        // Unlike the 一拳 variants, this lunge follows the full aim, including its vertical part.
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.85f));
    }
    #endregion
}
