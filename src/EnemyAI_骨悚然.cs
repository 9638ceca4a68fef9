/*
 * Builds an enemy that keeps the 鼠校尉 shield and damage handling but takes its state machine from
 * the 狼剑客 states, replacing only the 攻击 state with EnemyState_骨耸然_攻击.
 */
using UnityEngine;

public class EnemyAI_骨悚然 : EnemyAI_鼠校尉
{
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }

        _已经进入初始化 = true;
        var _F = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_骨耸然_攻击().Init(_Data));
    }
}
