/*
 * Stone-spider AI with only stand, chase, hit and death states, all registered once behind the
 * init flag. Any request for 攻击 is turned into 追击, because no attack state is registered.
 */
using UnityEngine;

public class EnemyAI_石蛛 : EnemyAI_狼剑客
{
    public float _移动速度 = 14;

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
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_石蛛_站立().Init(data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_石蛛_追击().Init(data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(data));
    }
    public override void ChangeState(EnemyStateName_Type state)
    {
        // Without this redirect, base logic asking for an attack would target a state that was
        // never added.
        if (state == EnemyStateName_Type.攻击)
            state = EnemyStateName_Type.追击;

        base.ChangeState(state);
    }
}
