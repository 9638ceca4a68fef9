/*
 * Replaces the chase update so velocity eases toward _DirSpeed every frame. When the chase timer
 * runs out, the enemy attacks if F_判断出手 allows it, re-enters 追击 while lost-sight chase time
 * remains, and otherwise stands.
 */
using UnityEngine;

public class EnemyState_石苍苍_追击 : EnemyState_狼剑客_追击
{
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _DirSpeed, Time.deltaTime * 10.9f);
        if (_Timer < 0)
        {
            if (F_判断出手())
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                if (_脱离视野后追击Time > 0)
                {
                    _Mono.ChangeState(EnemyStateName_Type.追击);
                }
                else
                {
                    _Mono.ChangeState(EnemyStateName_Type.站立);
                }
            }
        }
    }
}
