/*
 * Drop-in state that plays the 空降 animation and waits for its recorded length before switching to
 * 站立.
 */
using UnityEngine;

public class EnemyState_石双双_空降 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Ani.Play("空降");
        _Timer = _Data._Dict_Anis_name_time["空降"];
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime * 1f;

        if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.站立);
        }
    }
}
