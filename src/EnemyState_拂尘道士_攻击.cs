/*
 * Whisk-priest attack state. It runs one of three combos on the enemy's MonoBehaviour, and each
 * combo ends by firing a projectile. The chances are 35% 扫戳, 35% 戳 and 30% 气功, taken from one
 * Random.value. The projectile uses the damage written to the hitbox on entry. OnExit stops the
 * combo, restores the starting drag and re-enables collision between layers 6 and 3.
 */
using System.Collections;
using UnityEngine;

public class EnemyState_拂尘道士_攻击 : EnemyState_狼剑客
{
    EnemyAI_拂尘道士 _Mono拂尘道士;
    Vector2 _目标位置;
    Vector2 _攻击方向;
    Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // A hard cast, unlike the 'as' used elsewhere, so a wrong owner type throws instead of
        // giving null. The method returns this rather than the base result.
        base.Init(data);
        _Mono拂尘道士 = (EnemyAI_拂尘道士)data._Mono;
        return this;
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        float rdm = Random.value;

        if (rdm < 0.35f)
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_扫戳());
        else if(rdm < 0.7f)
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_戳());
        else
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_气功());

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

    /// <summary>
    /// Plays the shot sound and spawns a projectile along the aim, with the slope limited to 0.33.
    /// If |y| is under 0.33|x| the aim is kept. Otherwise y becomes ±0.33|x| with its sign kept,
    /// and the vector is normalized. For example, (0.6, 0.8) becomes (0.6, 0.198), about (0.95,
    /// 0.31).
    /// </summary>
    void F_发射弓箭()
    {
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();

        float xMul = Mathf.Abs(_攻击方向.x);
        float yMul = Mathf.Abs(_攻击方向.y);

        Vector2 newDir =
                    yMul < xMul * 0.33f ? _攻击方向 : new Vector2(_攻击方向.x, _攻击方向.y / yMul * 0.33f * xMul).normalized;

        Object.Instantiate(_Mono组件._弓箭Prefab, _Mono.transform.position, Quaternion.identity)
               .F_Init(newDir, _Mono组件._C_攻击判断._伤害);
    }

    IEnumerator Cor_扫戳()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_扫");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        // This lunge is not re-aimed. It uses the direction taken before the 扫 animation.
        _Rb2D.velocity = _攻击方向 * 26f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        _Ani.Play("攻击_戳");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        // The 戳 lunge is horizontal only, moving at 21 toward the target's side.
        _Rb2D.velocity = new Vector2(( _攻击方向.x > 0 ? 1 : -1 ) * 21, 0f);
        F_发射弓箭();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_戳()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_戳");
        // 戳 lasts 0.25 + 0.5 = 0.75 s.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2((_攻击方向.x > 0 ? 1 : -1)*21, 0f);
        F_发射弓箭();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_气功()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_气功");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.83f));

        F_更新攻击方向();
        // 气功 pushes the priest back at 15, away from the target, as it fires. The whole move lasts
        // 0.83 + 0.67 = 1.5 s.
        _Rb2D.velocity = -_攻击方向 * 15f; 

        F_发射弓箭();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.67f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }



}
