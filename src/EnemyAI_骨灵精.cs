/*
 * Bone-spirit enemy. It reuses the wolf archer's stand, hit and death states with its own attack
 * state, behind the inherited once-only guard. It exposes a projectile prefab field.
 */
using UnityEngine;

public class EnemyAI_骨灵精 : EnemyAI_狼弓手
{
    public C_弹道_骨灵精 _投射物Prefab;
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        Enemy_StateData_狼弓手 data = _Data as Enemy_StateData_狼弓手;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼弓手_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_骨灵精_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼弓手_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼弓手_死亡().Init(_Data));
    }
}
