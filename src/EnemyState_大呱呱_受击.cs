/*
 * Boss hit state that sets the 大呱呱6 AI's phase back to false on exit, so a stagger ends phase two.
 * The cast requires that AI type.
 */
using UnityEngine;

/// <summary>
/// 呱呱_状态_受击
/// </summary>
public class EnemyState_大呱呱_受击 : EnemyState_Boss_受击
{
    EnemyAI_大呱呱6 _Mono_大呱呱6;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);

        _Mono_大呱呱6 = (EnemyAI_大呱呱6)data._Mono;
        return this;
    }

    public override void OnExit()
    {
        _Mono_大呱呱6.F_设置阶段(false);
    
    }
}
