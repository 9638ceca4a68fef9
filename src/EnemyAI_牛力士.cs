/*
 * Builds the state table like EnemyAI_支应僧, sharing the 石苍苍 chase state and the 狼剑客 站立, 散步, 受击 and
 * 死亡 states, with EnemyState_牛力士_攻击 under the 攻击 key.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_牛力士 : EnemyAI_狼剑客
{
    public override void Init()
    {
        // A repeated Init only logs, so states are added once per instance.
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
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_牛力士_攻击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(DATA));
    }
}
