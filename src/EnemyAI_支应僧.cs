/*
 * Registers this enemy's states on _FSM: the 狼剑客 站立, 散步, 受击 and 死亡 states, the 石苍苍 chase state and
 * its own EnemyState_支应僧_攻击, each built by Init from the shared _Data.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_支应僧 : EnemyAI_狼剑客
{
    public override void Init()
    {
        // The guard is repeated because this override replaces the base Init, so a second call
        // only logs.
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;


        //获取参数
        var DATA = _Data;

        //填充状态表
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_石苍苍_追击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_支应僧_攻击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(DATA));
    }
}
