/*
 * Boss chase state. While no target is in attack range, it eases velocity toward the stored move
 * velocity until a timer runs out, then re-enters the chase state. Otherwise it defers to the base
 * chase logic.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 火焰山土地 追击
/// </summary>
public class EnemyState_火焰山土地_追击 : EnemyState_Boss_追击
{
    public EnemyState_火焰山土地_追击(float moveSpeed) : base(moveSpeed) { }

    public override void OnUpdate()
    {
        if (!_Data._攻击范围有敌人)
        {
            _Timer -= Time.deltaTime;
            if(_Timer > 0)
            {
                _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
            }
            else
            {
                _Mono.ChangeState(EnemyStateName_Type.追击);
            }
        }
        else
        {
            base.OnUpdate();
        }

    }
}
