/*
 * Registers the six behaviour states on the state machine. Standing, walking, chasing, hit and
 * death reuse the 狼剑客 states, and only the attack slot uses EnemyState_虫校尉_攻击.
 */
using UnityEngine;

public class EnemyAI_虫校尉 : EnemyAI_狼剑客
{
   
    public override void Init()
    {
        // While _已经进入初始化 is set, a repeated call only logs and returns, so no state is registered
        // twice.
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
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_虫校尉_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }

  
}
