/*
 * Melee attack for 虫校尉. On entry it picks a triple combo (40%) or a double combo (60%) and runs it
 * as a coroutine on the host component. Each hit re-aims at the chase target and sets a dash
 * velocity. The combo ends by switching back to standing, and OnExit stops any unfinished
 * coroutine and restores drag and layer collision.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using BELTELIO;

public class EnemyState_虫校尉_攻击 : EnemyState_狼剑客
{
    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        // Stops a combo left running from an earlier entry before a new one starts.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        // Contact damage is refreshed from the current _Atk on each entry.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        float random = Random.value;
        Vector2 pos = _Mono.transform.position;
        // Random.value lies in [0,1], so 0.25 picks the triple and 0.7 the double.
        if (random < 0.4f)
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
        // Drag and collision between layers 6 and 3 are restored on every exit, whether or not
        // this state changed them.
        _Rb2D.drag = _Data._StartDrag;

        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 pos = _Mono.transform.position;
        // If the target sits exactly on the enemy, the normalized vector is zero and the dash has
        // no speed.
        _攻击方向 = (_目标位置 - pos).normalized;
        float s = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? s : -s, s, s);
    }

    public override void OnUpdate()
    {
        
    }

    /// <summary> 三连 </summary>
    IEnumerator Cor_三连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_三连");
        // Yielding the nested coroutine waits until that delay finishes.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        // Each dash re-aims first, so later hits track a moving target.
        _Rb2D.velocity = _攻击方向 * 16;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 16;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;

        // The triple combo lasts 0.1+0.3+0.35+0.25+0.5 = 1.5 s in total.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        // The last dash velocity is not cleared here.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary> 二连 </summary>
    IEnumerator Cor_二连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_二连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 16;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        // The double combo lasts 0.1+0.5+0.33 = 0.93 s before returning to standing.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
