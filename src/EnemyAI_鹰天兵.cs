/*
 * Registers the six behaviour states on the state machine. Only the attack slot differs from 狼剑客
 * and uses EnemyState_鹰天兵_攻击, while the rest reuse 狼剑客 states.
 */
using UnityEngine;

public class EnemyAI_鹰天兵 : EnemyAI_狼剑客
{
   

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;
        var data = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data));
        // The two- or three-hit combo lives in this state.
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_鹰天兵_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }
}
