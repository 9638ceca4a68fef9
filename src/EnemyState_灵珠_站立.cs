/*
 * A standing state for 灵珠 that stops moving, waits a random time, then attacks if an enemy is in
 * view or re-enters 站立 if not.
 */
using UnityEngine;

public class EnemyState_灵珠_站立 : EnemyState_Boss_站立
{
    EnemyAI_灵珠 _Mono_灵珠;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_灵珠 = (EnemyAI_灵珠)data._Mono;
        return base.Init(data);
    }
    public override void F_计算攻击欲望()
    {
        // The wait range is the sum of the standing and chase ranges. For example, standing 1–2
        // and chase 0.5–1 give a wait of 1.5 to 3 seconds.
        _1 = _Data._站立时间_x + _Data._追击时间_x;
        _2 = _Data._站立时间_y + _Data._追击时间_y;
    }

    public override void OnEnter()
    {
        _Mono.gameObject.layer = 6;
        _Mono_灵珠._被击飞成保龄球中 = false;
        _Ani.Play("移动_左右_2");
        _Ani.SetFloat("移动速度", 0f);
        _Rb2D.velocity = Vector2.zero;
        _Timer = Random.Range(_1, _2);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0f)
        {
            if (_Data._视野范围有敌人) ChangeState(EnemyStateName_Type.攻击);
            else ChangeState(EnemyStateName_Type.站立);
        }
    }
}
