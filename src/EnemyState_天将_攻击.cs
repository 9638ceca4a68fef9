/*
 * Drives the 天将 attack state. A counter cycles on each entry: every fourth entry plays the 引雷
 * attack, and the others pick one of three lunge combos at random. Each combo is a coroutine on
 * the enemy's component that aims at the chase target, plays an animation, sets lunge velocities
 * between timed waits, then changes state. OnUpdate eases velocity toward _MoveDirSpeed while
 * _跟随移动 is set. OnExit stops the running coroutine and restores drag and layer collision.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyState_天将_攻击 : EnemyState_狼剑客
{
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;
    /// <summary>
    /// Starts at 3, so the first attack of each instance is 引雷 (3 → 4 → reset to 0), followed by
    /// one 引雷 every fourth entry. Example: entries 1 to 5 give 引雷, random, random, random, 引雷.
    /// </summary>
    private int count = 3;

    private bool _跟随移动;
    private Vector2 _MoveDirSpeed;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _跟随移动 = false;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        count++;
        if (count == 4)
        {
            count = 0;
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击_引雷());
            return;
        }

        // The thresholds split the [0,1) roll into roughly thirds: below 0.33 is 盾击, below 0.66 is
        // 二连, otherwise 蓄力接上挑.
        float randomValue = UnityEngine.Random.value;
        if (randomValue < 0.33f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击_盾击());
        }
        else if (randomValue < 0.66f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击_二连());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击_蓄力接上挑());
        }
    }

    public override void OnExit()
    {
        _跟随移动 = false;
        // Unity coroutines keep running until stopped, so without this a combo would go on moving
        // the enemy and calling ChangeState after the state has been left.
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
        // Aims along the normalized vector to the chase target. Flipping the sign of localScale.x
        // turns the sprite toward it while keeping its absolute scale.
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 nowPos = this._Mono.transform.position;
        _攻击方向 = (_目标位置 - nowPos).normalized;
        float x = Mathf.Abs(this._Mono.transform.localScale.x);
        this._Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? x : -x, x, x);
    }

    public override void OnUpdate()
    {
        if (_跟随移动)
        {
            // A lerp factor of deltaTime × 10.9 closes about 18% of the gap each frame at 60 fps
            // (0.0167 × 10.9 ≈ 0.18).
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
    }

    IEnumerator Cor_攻击_引雷()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_引雷");
        // Yielding on the nested delay coroutine holds this combo for 2.66 seconds before it
        // returns to 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(2.66f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_攻击_二连()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_二连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        _Rb2D.velocity = _攻击方向 * 18;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        F_更新攻击方向();
        // The second lunge re-aims first, so it follows a target that moved during the 0.55 s
        // wait.
        _Rb2D.velocity = _攻击方向 * 18;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
        _Mono.ChangeState(EnemyStateName_Type.追击);
    }

    IEnumerator Cor_攻击_盾击()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_盾击");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向 * 18;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.36f));
        F_更新攻击方向();
        // After re-aiming, the thrust starts at speed 24. OnUpdate then eases toward targets that
        // step down through 24, 18 and 9 every 0.1 s, producing a slowing slide.
        _Rb2D.velocity = _攻击方向 * 24;

        _MoveDirSpeed = _攻击方向 * 24;
        _跟随移动 = true;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        _MoveDirSpeed = _攻击方向 * 18;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        _MoveDirSpeed = _攻击方向 * 9;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        // Easing stops here, so the last velocity set by the lerp stays on the body for the final
        // 0.34 s.
        _跟随移动 = false;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.34f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_攻击_蓄力接上挑()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_蓄力接上挑");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));
        _Rb2D.velocity = _攻击方向 * 25;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));

        _跟随移动 = true;
        // Six 0.1 s steps (about 0.6 s) re-aim each time and follow the target at speed 11 while
        // charging.
        for (int i = 0; i < 6; i++)
        {
            F_更新攻击方向();
            _MoveDirSpeed = _攻击方向 * 11;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }

        _跟随移动 = false;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.23f));
        _Rb2D.velocity = _攻击方向 * 25;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));
        // Ends in 站立, while 二连 hands back to 追击.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
