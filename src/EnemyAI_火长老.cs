/*
 * Fire-elder enemy. It reuses the wolf archer's stand, hit and death states and registers its own
 * attack state, guarded by the inherited once-only flag. This Init does not enter a starting state
 * or call F_隐藏 and F_显示.
 */
using BELTELIO;
using UnityEngine;

public class EnemyAI_火长老 : EnemyAI_狼弓手
{
    /// <summary>
    /// EnemyState_火长老_攻击 spawns this ball prefab at _Tsf_法球.
    /// </summary>
    public C_弹道 _雷电球Prefab;
    public C_攻击判断 _落雷Prefab;

    public Transform _Tsf_法球;

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        Enemy_StateData_狼弓手 data = _Data as Enemy_StateData_狼弓手;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼弓手_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_火长老_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼弓手_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼弓手_死亡().Init(_Data));
    }
}
