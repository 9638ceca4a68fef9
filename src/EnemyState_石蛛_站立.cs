/*
 * Standing state for 石蛛 that shows a stone pose while no enemy is in sight. It zeroes velocity and
 * waits a random time before chasing.
 */
using UnityEngine;

public class EnemyState_石蛛_站立 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        if(_Data._视野范围有敌人)
        {
            _Ani.Play("站立");
        }
        else
        {
            _Ani.Play("站立_石头");
        }
        _Rb2D.velocity = Vector2.zero;

        _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // There is no switch to walking, so with no enemy in view the spider stays standing after
        // the timer runs out.
        if (_Timer <= 0 && _Data._视野范围有敌人)
        {
            ChangeState(EnemyStateName_Type.追击);
        }
    }
}
