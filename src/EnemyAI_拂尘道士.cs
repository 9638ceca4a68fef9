/*
 * Whisk-priest AI that registers its states only once, guarded by the init flag. It reuses the
 * wolf-swordsman states and swaps in its own attack state, and it has no 飞升 state.
 */
using BELTELIO;
using UnityEngine;

public class EnemyAI_拂尘道士 : EnemyAI_狼剑客
{
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        else
        {
            _已经进入初始化 = true;
        }
        Enemy_StateData_Base data = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_拂尘道士_攻击().Init(data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(data));
    }
}
