/*
 * Entered after the 我来助你 strike in 追击: it stops the boss with drag 5 and sets _易伤, raising
 * BeAttack's multiplier from 10 to 30, for 7 to 10 seconds, then returns to 站立.
 */
using UnityEngine;

public class EnemyState_蝜蝂_受击 : EnemyState_Boss
{
    private EnemyAI_蝜蝂 _Mono_蝜蝂;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_蝜蝂 = (EnemyAI_蝜蝂)data._Mono;
        return this;
    }
    public override void OnEnter()
    {
        _Rb2D.drag = 5;
        _Mono_蝜蝂._易伤 = true;

        _Rb2D.velocity = Vector2.zero;
        _Ani.SetTrigger("受击");
        _Timer = Random.Range(7f, 10f);
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.站立);
        }
    }
    public override void OnExit()
    {
        _Mono_蝜蝂._易伤 = false;
        // The end trigger fires only while health is above 0.
        if (_Data._Curr生命 > 0)
        {
            _Ani.SetTrigger("受击结束");
        }
    }
}
