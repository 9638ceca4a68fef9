/*
 * Attack state for an enemy whose data is the rat-officer shield data. While it still has shield
 * HP, it uses a shield move 60% of the time, split evenly between 盾击 and 开车, so each gets 30%.
 * Otherwise it uses a normal attack. Combos run as coroutines on the MonoBehaviour. OnExit stops
 * them, restores the starting drag and re-enables collision between layers 6 and 3.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_骨耸然_攻击 : EnemyState_狼剑客
{
    Enemy_StateData_鼠校尉 _Data_鼠校尉;
    Vector2 _目标位置;
    Vector2 _攻击方向;
    Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The 'as' cast gives null unless the data is the shield data type, and OnEnter reads it
        // without a check.
        _Data_鼠校尉 = data as Enemy_StateData_鼠校尉;

        return base.Init(data);
    }
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        // An unshielded enemy stores shield HP as -100, so the "> 0" test also rules out shield
        // moves.
        if (_Data_鼠校尉._有盾 && _Data_鼠校尉._Curr生命_盾 > 0f && Random.value < 0.6f)
        {
            if (Random.value < 0.5f)
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_盾击());
            else
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_开车());
        }
        else
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_普通攻击());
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
    /// Hides the base version. It aims a unit direction at the chase target and mirrors the x scale
    /// to face it.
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
    IEnumerator Cor_盾击()
    {
        F_更新攻击方向();

        _Ani.Play("盾击");

        // The wait comes from the per-animation length table keyed "盾击", and the indexer throws if
        // that key is missing.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Data._Dict_Anis_name_time["盾击"]));

        _Mono.ChangeState(EnemyStateName_Type.站立);

    }
    IEnumerator Cor_开车()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        F_更新攻击方向();
        _Ani.Play("开车");
        // After a 0.48 s wind-up, velocity is reset to 25 five times at 0.13 s steps, about 0.65 s
        // of charge. Speed lost to drag or contact between steps is restored.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.48f));
        for (int i = 0; i < 5; i++)
        {
            _Rb2D.velocity = _攻击方向 * 25f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.13f));
        }
        // Unlike the other moves, the charge ends in 追击 rather than 站立.
        _Mono.ChangeState(EnemyStateName_Type.追击);
    }
    IEnumerator Cor_普通攻击()
    {
        F_更新攻击方向();
        _Ani.Play("攻击");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        _Rb2D.velocity = _攻击方向 * 25f;
        // The first hit takes 0.75 s. A 33% follow-up adds a re-aimed second lunge, for 0.6 s
        // more.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));

        float rdm = Random.value;
        if (rdm < 0.33f)
        {
            F_更新攻击方向();
            _Ani.Play("攻击_1");
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
            _Rb2D.velocity = _攻击方向 * 25f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
