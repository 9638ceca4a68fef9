/*
 * EnemyAI_双刀僧 reuses the init guard and most state classes of EnemyAI_狼剑客: shared 站立, 散步, 受击 and
 * 死亡 states, EnemyState_石苍苍_追击 for chasing, and its own attack state. On entry the attack state
 * stops the body, copies _Atk into the hit detector's damage and starts one of two coroutines.
 * Each coroutine re-aims before every step and ends by changing state itself. OnExit stops
 * whichever coroutine is still running and restores drag and layer collision.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_双刀僧 : EnemyAI_狼剑客
{
    public override void Init()
    {
        // Makes Init idempotent: a second call only logs, so no state is registered twice.
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_石苍苍_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_双刀僧_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }
}

public class EnemyState_双刀僧_攻击 : EnemyState_狼剑客
{
    Vector2 _目标位置;
    Vector2 _攻击方向;
    Coroutine _Cor_攻击;


    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        // Stops a coroutine left over from an earlier entry so that two attack sequences never
        // drive the same Rigidbody2D.
        if (_Cor_攻击 != null) _Data._Mono组件.StopCoroutine(_Cor_攻击);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        float r = Random.value;
        _目标位置 = _Data._Pos_追击目标位置;
        // Example: a vertical gap of 1.5 with r = 0.2 starts Cor_回旋镖, while a gap of 2.5 always
        // starts Cor_二连.
        if (Mathf.Abs(_Mono.transform.position.y - _目标位置.y) < 2 && r < 0.35f)
        {
            _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_回旋镖());
        }
        else
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连());
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _Data._StartDrag;
        // Runs on every exit, whichever coroutine ran, so drag and collision between layers 6 and
        // 3 are back to normal for the next state.
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }



    private protected void F_更新攻击方向()
    {
        //状态机传参没意义,因为单例类的变化就是随时需要动态更新的目标.
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 dir = ((Vector2)_Mono.transform.position - _目标位置).normalized;
        _攻击方向 = -dir;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        // Keeps the scale magnitude and flips only the sign of x. For example, a scale of -1.2
        // with the target to the right becomes (1.2, 1.2, 1.2).
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? scale : -scale, scale, scale);

    }

    public override void OnUpdate()
    {

    }

    IEnumerator Cor_二连()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_1");
        // Yielding a nested coroutine waits for it to finish. The sequence is a 0.5 s wind-up, a
        // 0.9 s dash at 30, then 0.77 s at 20, which adds up to 2.17 s before 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.9f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.77f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_回旋镖()
    {

        F_更新攻击方向();
        _Ani.Play("攻击_2");
        // The wait length comes from the animation-time table under "攻击_2", so this attack lasts
        // exactly as long as that entry.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Data._Dict_Anis_name_time["攻击_2"]));
        _Mono.ChangeState(EnemyStateName_Type.追击);

    }


}
