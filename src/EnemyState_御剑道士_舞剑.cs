/*
 * Sword-dance state. It stops the enemy, replays the 踢砍刺 animation from its start and counts down
 * 1.66 s in OnUpdate. It then chases if an enemy is in view, otherwise it stands.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_御剑道士_舞剑 : EnemyState_狼剑客
{
    EnemyAI_御剑道士 _Mono_御剑道士;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_御剑道士 = data._Mono as EnemyAI_御剑道士;

        return base.Init(data);
    }
    public override void OnEnter()
    {
        // Layer 0 at normalized time 0 restarts the clip even if it is already playing.
        _Ani.Play("攻击_踢砍刺", 0,0);

        _Rb2D.velocity = Vector2.zero;
        _Timer = 1.66f;
    }
    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            if (_Data._视野范围有敌人)
                ChangeState(EnemyStateName_Type.追击);
            else
                ChangeState(EnemyStateName_Type.站立);
        }
    }

}
