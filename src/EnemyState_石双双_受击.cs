/*
 * Hurt state that clears the disguise flag before the shared hurt behaviour, so a staggered enemy
 * recovers undisguised.
 */
using UnityEngine;

public class EnemyState_石双双_受击 : EnemyState_狼剑客_受击
{
    private EnemyAI_石双双 _Mono_石双双;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_石双双 = (EnemyAI_石双双)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Mono_石双双._是伪装 = false;
        base.OnEnter();
    }
}
