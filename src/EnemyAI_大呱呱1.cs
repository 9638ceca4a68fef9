/*
 * Registers the standard boss 站立, 受击 and 死亡 states, the shared 大呱呱 chase state, and the first
 * variant's own attack state.
 */
using UnityEngine;

public class EnemyAI_大呱呱1 : EnemyAI_Boss
{
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(this._Data));

        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_大呱呱_追击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_大呱呱1_攻击().Init(this._Data));
    }
}
