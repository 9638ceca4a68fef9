/*
 * EnemyAI_巡山鬼 registers the same states and uses the same inherited guard as EnemyAI_双刀僧. The only
 * difference is its attack state, EnemyState_巡山鬼_攻击.
 */
using UnityEngine;

public class EnemyAI_巡山鬼 : EnemyAI_狼剑客
{
    public override void Init()
    {
        // The inherited flag makes repeated Init calls only log.
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_石苍苍_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_巡山鬼_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }
}
