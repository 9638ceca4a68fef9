/*
 * Base AI for this enemy family: Init fills _FSM with one 狼剑客 state per key, and the derived
 * classes here override Init to swap single states.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_狼剑客 : EnemyAI_Base
{
    /// <summary>
    /// Protected so each overriding Init can repeat the once-only check; nothing here resets it, so
    /// Init runs once per instance.
    /// </summary>
    protected bool _已经进入初始化 = false;
    public override void Init()
    {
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
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_狼剑客_攻击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(DATA));
    }
}
