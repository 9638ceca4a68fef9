/*
 * Builds this enemy's state machine once, guarded by _已经进入初始化, from the 狼弓手 standing, hit and
 * death states and the 鼠弩手 attack state.
 */
using UnityEngine;
public class EnemyAI_鼠弩手 : EnemyAI_狼弓手
{
    public override void Init()
    {
        if (this._已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        this._FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼弓手_站立().Init(_Data));
        this._FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_鼠弩手_攻击().Init(_Data));
        this._FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼弓手_受击().Init(_Data));
        this._FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼弓手_死亡().Init(_Data));

    }
}
