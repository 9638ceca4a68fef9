/*
 * Melee attack for 鹰天兵. It has the same structure as the 虫校尉 attack but splits triple and double
 * combos 50/50 and uses dash speeds 15, 18 and 21. Each hit re-aims at the chase target. The combo
 * ends in standing, and OnExit stops it and restores drag and collision between layers 6 and 3.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using BELTELIO;

public class EnemyState_鹰天兵_攻击 : EnemyState_狼剑客
{
    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        if (_Cor_攻击 != null)
        {
            // Clears a combo still running from a previous entry so two coroutines never drive the
            // body at once.
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        float random = Random.value;
        Vector2 pos = _Mono.transform.position;
        // A roll of 0.5 or above selects the double combo.
        if (random < 0.5f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_三连());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连());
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
        Vector2 pos = _Mono.transform.position;
        // A zero offset to the target yields a zero direction, so the dash stays still.
        _攻击方向 = (_目标位置 - pos).normalized;
        float s = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? s : -s, s, s);
    }

    public override void OnUpdate()
    {

    }

    /// <summary> 二连 </summary>
    IEnumerator Cor_二连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_二连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        // The double combo lasts 0.15+0.5+0.52 = 1.17 s in total.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.52f));

        // Velocity from the last dash is left as is when switching.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary> 三连 </summary>
    IEnumerator Cor_三连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_三连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.75f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21;
        // The triple combo lasts 0.33+0.5+0.75+0.42 = 2.0 s in total.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
