/*
 * Runs the 石苍苍 attack state. On entry it clears velocity, sets the hit box damage and picks one of
 * three coroutines: 跳跃磕头 once right after a reveal flagged on the enemy, otherwise a weighted
 * choice that depends on whether a target is in attack range. Each coroutine aims at the chase
 * target, plays an animation, applies timed velocity bursts and then switches to 站立 or 追击. OnExit
 * stops the coroutine and restores drag and collision.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyState_石苍苍_攻击 : EnemyState_狼剑客
{
    private EnemyAI_石苍苍 _Mono_石苍苍;
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        // A direct cast, so an owner that is not EnemyAI_石苍苍 throws InvalidCastException here.
        _Mono_石苍苍 = (EnemyAI_石苍苍)data._Mono;
        return this;
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        if (_Mono_石苍苍._解除伪装后直接攻击)
        {
            // The flag is cleared before the attack starts, so only the first attack after the
            // reveal is forced.
            _Mono_石苍苍._解除伪装后直接攻击 = false;

            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳跃磕头());
            return;
        }

        if (_Data._攻击范围有敌人)
        {
            // In range, 磕头 has a 65% chance and 开车 35%. Out of range it is 50/50 between 跳跃磕头 and
            // 开车, so plain 磕头 happens only at close range.
            if (UnityEngine.Random.value < 0.65f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_磕头());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_开车());
            }
        }
        else
        {
            if (UnityEngine.Random.value < 0.5f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳跃磕头());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_开车());
            }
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

    /// <summary>
    /// Empty on purpose: there is no eased follow movement here, and velocity changes only inside
    /// the coroutines.
    /// </summary>
    public override void OnUpdate()
    {
    }

    virtual protected IEnumerator Cor_开车()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        F_更新攻击方向();

        _Ani.Play("开车");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));
        // The int form of Random.Range excludes its upper bound, giving 5 or 6 bursts at speed 20,
        // each 0.13 s, for about 0.65–0.78 s of driving.
        int 氮气Count = UnityEngine.Random.Range(5, 7);
        for (int i = 0; i < 氮气Count; i++)
        {
            // The direction is aimed once before the loop, so the whole drive runs in a straight
            // line.
            _Rb2D.velocity = _攻击方向 * 20;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.13f));
        }

        _Mono.ChangeState(EnemyStateName_Type.追击);
    }

    virtual protected IEnumerator Cor_磕头()
    {
        F_更新攻击方向();

        _Ani.Play("磕头");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    virtual protected IEnumerator Cor_跳跃磕头()
    {
        F_更新攻击方向();

        _Ani.Play("跳跃磕头");
        // Three jumps 0.17 s apart, all along the direction fixed at the start. About 0.51 + 0.22
        // s pass before it switches to 追击.
        for (int i = 0; i < 3; i++)
        {
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));
            _Rb2D.velocity = _攻击方向 * 23;
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.22f));
        _Mono.ChangeState(EnemyStateName_Type.追击);
    }
}
