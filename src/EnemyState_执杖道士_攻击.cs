/*
 * Staff-priest attack state. On entry it picks 三连 or 顶砸 with equal odds and runs the combo as a
 * coroutine on the enemy's MonoBehaviour. Each step re-aims at the chase target and sets a lunge
 * velocity, and each combo ends in 站立. OnExit stops any running combo, restores the starting drag
 * and re-enables collision between layers 6 and 3.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_执杖道士_攻击 : EnemyState_狼剑客
{
    Vector2 _目标位置;
    Vector2 _攻击方向;
    Coroutine _Cor_攻击;


    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        // Stops a combo left over from an earlier entry before starting a new one on the same
        // handle.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        // The hitbox damage is refreshed to the current attack stat on every attack.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        float rdm  = Random.value;

        if(rdm < 0.5f)
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_三连());
        else 
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_顶砸());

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
    /// Hides the base version. It stores a unit direction to the chase target and mirrors the x
    /// scale to face it, keeping the absolute width.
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

    IEnumerator Cor_三连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_三连");
        // 三连 lasts 0.25 + 0.55 + 0.53 + 0.58 = 1.91 s, with lunges at 15, 18 and 21.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
       
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.53f));


        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_顶砸()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_顶砸");
        // 顶砸 lasts 0.2 + 0.53 + 0.52 = 1.25 s, with lunges at 15 and 21.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.53f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.52f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }



}
