/*
 * Registers four states on the inherited state machine, only once per instance: the 狼弓手 standing,
 * hit and death states plus this enemy's own attack state, which reads the two public prefabs.
 */
using UnityEngine;

public class EnemyAI_豺天兵 : EnemyAI_狼弓手
{
    public C_弹道_弓箭 _弓箭Prefab;
    public EnemyAI_虫总兵_梨花针 _投射物Prefab;
    public override void Init()
    {
        if (this._已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;

        this._FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼弓手_站立().Init(_Data));
        this._FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_豺天兵_攻击().Init(_Data));
        this._FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼弓手_受击().Init(_Data));
        this._FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼弓手_死亡().Init(_Data));
    }
}
