/*
 * Registers the six behaviour states on the state machine. It pairs the 石苍苍 chase state with the
 * 蛇司药 attack state and uses 狼剑客 states for the rest.
 */
using UnityEngine;

public class EnemyAI_蛇司药 : EnemyAI_狼剑客
{
    /// <summary>
    /// Prefab that EnemyState_蛇司药_攻击 instantiates for each poison bottle it throws.
    /// </summary>
    public C_蛇司药毒瓶 _蛇司药毒瓶;
    /// <summary>
    /// The bottles spawn at this transform's position, so it must be assigned before an attack.
    /// </summary>
    public Transform _Tsf_手;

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
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_石苍苍_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_蛇司药_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }


}
