/*
 * Fills the same state table as EnemyAI_支应僧 but with EnemyState_牛侍长_攻击, and adds two fields that
 * let that attack state be forced onto one combo.
 */
using UnityEngine;
using BELTELIO;

public class EnemyAI_牛侍长 : EnemyAI_狼剑客
{
    /// <summary>
    /// When true, EnemyState_牛侍长_攻击 skips its random pick and runs combo _固定出招序号; a number outside
    /// 1 to 6 ends the attack at once.
    /// </summary>
    public bool _开启固定出招 = false;
    public int _固定出招序号=1;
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
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_石苍苍_追击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_牛侍长_攻击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(DATA));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(DATA));
    }
}
