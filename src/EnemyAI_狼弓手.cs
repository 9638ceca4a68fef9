/*
 * Base ranged-enemy AI. Its Init runs once per instance: it registers four FSM states, enters the
 * stand state, then calls F_隐藏 and then F_显示 on the data.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class EnemyAI_狼弓手 : EnemyAI_Base
{
    /// <summary>
    /// Subclasses set this guard flag themselves, because their Init overrides do not call
    /// base.Init.
    /// </summary>
    protected bool _已经进入初始化;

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
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_狼弓手_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼弓手_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼弓手_死亡().Init(_Data));

        // The states must be registered before this call can switch to the stand state.
        ChangeState(EnemyStateName_Type.站立);

        _Data.F_隐藏();
        _Data.F_显示();
    }
}
