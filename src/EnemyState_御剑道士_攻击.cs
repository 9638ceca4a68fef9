/*
 * Attack state for the sword-flying priest. On entry it picks one of three combo coroutines, which
 * run on the enemy's MonoBehaviour. Each combo plays an animation, then at fixed delays re-aims at
 * the chase target and sets a lunge velocity, and finally returns to 站立. Leaving the state early
 * stops the running combo, restores the starting drag and turns collision between layers 6 and 3
 * back on.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyState_御剑道士_攻击 : EnemyState_狼剑客
{
    EnemyAI_御剑道士 _Mono_御剑道士;
    Vector2 _目标位置;
    Vector2 _攻击方向;
    Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The 'as' cast gives null if the owner is not this priest type.
        _Mono_御剑道士 = data._Mono as EnemyAI_御剑道士;

        return base.Init(data);
    }

    public override void OnEnter()
    {
        // The dance state may have muted this enemy, so real attacks always turn sound back on.
        _Mono_御剑道士._开启音效 = true;
        _Rb2D.velocity = Vector2.zero;
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        // Random.value is drawn twice, so 踢砍刺 has a 66% chance while 砍刺 and 踢砍 each have 17% (0.34
        // × 0.5).
        if (Random.value < 0.66f)
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_踢砍刺());
        else if (Random.value < 0.5f)
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_砍刺());
        else
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_踢砍());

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
    /// <summary>
    /// Hides the base version. It aims a unit vector at the chase target and flips the x scale sign
    /// to face it, setting y and z to the same width. For example, scale (-2, 2, 2) with the target
    /// to the right becomes (2, 2, 2).
    /// </summary>
    private protected new void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 pos = _Mono.transform.position;
        _攻击方向 = (_目标位置 - pos).normalized;
        float 宽 = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 宽 : -宽, 宽, 宽);

    }
    public override void OnUpdate()
    {

    }

    IEnumerator Cor_踢砍刺()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_踢砍刺");
        // Each wait is started on the MonoBehaviour and yielded, so this combo resumes only after
        // it finishes. 踢砍刺 lasts 0.15 + 0.51 + 0.5 + 0.38 = 1.54 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        F_更新攻击方向();
        // The lunge speeds rise across the three hits, 15 then 18 then 21. Each is re-aimed just
        // before it starts.
        _Rb2D.velocity = _攻击方向 * 15f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.51f));
       
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));


        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));

        // Ending in 站立 runs OnExit, which clears the coroutine handle and restores drag and
        // collisions.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_砍刺()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_砍刺");
        // 砍刺 lasts 0.33 + 0.5 + 0.38 = 1.21 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_踢砍()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_踢砍");
        // 踢砍 lasts 0.15 + 0.51 + 0.34 = 1.0 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.51f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.34f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
