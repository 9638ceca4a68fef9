/*
 * Sets up the fourth 大呱呱 boss and gives random poison spawn points inside a rectangle taken from
 * _Tsf_毒液随机生成范围, whose position and scale are cached when the states are added.
 */
using System;
using UnityEngine;
public class EnemyAI_大呱呱4 : EnemyAI_Boss
{
    public Transform _Tsf_嘴巴;

    public Transform _Tsf_毒液随机生成范围;

    private Vector2 _毒液生成位置中心;
    private Vector2 _毒液生成位置大小;

    public C_蛇司药毒瓶 _蛇司药毒瓶;
    public C_弹道_弓箭 _激光_Prefab;

    #region add


    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(this._Data));

        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_大呱呱_追击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_大呱呱4_攻击().Init(this._Data));

        // Detached, the area stays fixed in the world while the boss moves, so OnDestroy has to
        // destroy it separately.
        _Tsf_毒液随机生成范围.parent = null;
        _毒液生成位置中心 = _Tsf_毒液随机生成范围.position;
        _毒液生成位置大小 = _Tsf_毒液随机生成范围.localScale / 2;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_Tsf_毒液随机生成范围 != null)
        {
            Destroy(_Tsf_毒液随机生成范围.gameObject);
        }
    }

    /// <summary>
    /// Half the scale gives the extents: scale (10, 4) centred at (0, 0) yields x in [-5, 5] and y
    /// in [-2, 2].
    /// </summary>
    public Vector2 F_获取随机生成毒液位置()
    {
        return new Vector2(
                                        _毒液生成位置中心.x + UnityEngine.Random.Range(-_毒液生成位置大小.x, _毒液生成位置大小.x),
                                        _毒液生成位置中心.y + UnityEngine.Random.Range(-_毒液生成位置大小.y, _毒液生成位置大小.y)
                                );
    }
    #endregion
}
