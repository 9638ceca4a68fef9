/*
 * Sets up the third 大呱呱 boss with the common boss states, the shared chase and its own attack
 * state, and holds inspector references to a mouth transform, a falling-ice hit prefab and a small
 * ice-spike projectile prefab.
 */
using UnityEngine;
public class EnemyAI_大呱呱3 : EnemyAI_Boss
{
    public Transform _Tsf_嘴巴;

    public C_攻击判断 _落冰Prefab;
    public C_弹道_弓箭 _小冰锥Prefab;

    #region add


    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(this._Data));

        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_大呱呱_追击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_大呱呱3_攻击().Init(this._Data));
    }
    #endregion
}
