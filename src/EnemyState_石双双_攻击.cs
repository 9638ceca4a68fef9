/*
 * Attack state for 石双双. On entry it stops movement, sets hit damage and picks a move. If the owner
 * flagged _喷射中 on a half-health hit, it sprays; otherwise it lunges toward the chase target with a
 * kick (60%) or a headbutt (40%). Each coroutine ends in 站立, and OnExit stops it and restores drag
 * and layer collision.
 */
using System.Collections;
using UnityEngine;

public class EnemyState_石双双_攻击 : EnemyState_狼剑客
{

    private EnemyAI_石双双 _Mono_石双双;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_石双双 = (EnemyAI_石双双)data._Mono;
        return base.Init(data);
    }


    private Vector2 _目标位置;
    private Vector2 _攻击方向;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        if (_Mono_石双双._喷射中)
        {
            // Clearing the flag here means only this one entry sprays.
            _Mono_石双双._喷射中 = false;
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_喷射());
        }
        else if (Random.value < 0.6f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_左正蹬());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_磕头());
        }
    }
    private Coroutine _Cor_攻击;

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false); //恢复为碰撞
    }

    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 Pos = _Mono.transform.position;
        _攻击方向 = (_目标位置 - Pos).normalized;
        float length = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? length : -length, length, length);
    }

    public override void OnUpdate()
    {
    }

    protected virtual IEnumerator Cor_左正蹬()
    {
        F_更新攻击方向();

        _Ani.Play("左正蹬");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        _Rb2D.velocity = _攻击方向 * 35;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(9 / 30f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected virtual IEnumerator Cor_磕头()
    {
        F_更新攻击方向();
        _Ani.Play("磕头");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.22f));
        _Rb2D.velocity = _攻击方向 * 15;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected virtual IEnumerator Cor_喷射()
    {
        F_更新攻击方向();

        _Ani.Play("喷射");

        // The int Random.Range excludes 15, so 9–14 projectiles are fired 0.11 s apart, each in a
        // random whole-degree direction. With sin for x and cos for y, 0° points up and 90° points
        // right.
        int count = Random.Range(9, 15);
        for (int i = 0; i < count; i++)
        {
            var obj = GameObject.Instantiate<C_弹道_弓箭>(_Mono_石双双._喷射Prefab, _Mono组件.transform.position, Quaternion.identity);
            float radians = Random.Range(0, 360) * Mathf.Deg2Rad;
            var v2 = new Vector2(Mathf.Sin(radians), Mathf.Cos(radians));
            obj.F_Init(v2, _Mono组件._C_攻击判断._伤害);

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.11f));
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));


        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
