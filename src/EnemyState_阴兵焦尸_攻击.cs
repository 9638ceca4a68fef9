/*
 * Runs the 阴兵焦尸 attack state. On entry it stops, sets hit box damage and starts either a two-hit
 * lunge combo (60%) or a fire-breath attack (40%) as a coroutine on the enemy's component. Both
 * attacks aim at the chase target and end in 站立. OnExit stops whichever coroutine is running and
 * restores drag and collision.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyState_阴兵焦尸_攻击 : EnemyState_狼剑客
{
    private EnemyAI_阴兵焦尸 _Mono_阴兵焦尸;
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_阴兵焦尸 = (EnemyAI_阴兵焦尸)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        // Random.value below 0.6 picks 二连, so the combo comes up about 60% of the time and 喷火
        // about 40%.
        if (UnityEngine.Random.value < 0.6f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_喷火());
        }
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 nowPos = this._Mono.transform.position;
        _攻击方向 = (_目标位置 - nowPos).normalized;
        float x = Mathf.Abs(this._Mono.transform.localScale.x);
        this._Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? x : -x, x, x);
    }

    public override void OnUpdate()
    {
    }

    virtual protected IEnumerator Cor_二连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_二连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        _Rb2D.velocity = _攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));
        // The second lunge re-aims so it follows a target that moved during the 0.7 s wait, and it
        // hits harder: 15 against 12.
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.24f));
        this._Mono.ChangeState(EnemyStateName_Type.站立);
    }

    virtual protected IEnumerator Cor_喷火()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_喷火");
        // Aimed once at the start. The enemy keeps that facing and the zero velocity set in
        // OnEnter for the full 3 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(3f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
