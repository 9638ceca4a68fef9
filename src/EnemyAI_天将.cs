/*
 * Builds a shielded enemy that reuses the 狼剑客 states for standing, walking, chasing and death, but
 * installs its own 受击 and 攻击 states. Hits lose their 僵直 before the shared 鼠校尉 damage logic runs,
 * so this enemy is stunned only when its shield is broken; that sets _被破盾 and forces 受击.
 */
using UnityEngine;

public class EnemyAI_天将 : EnemyAI_鼠校尉
{
    [HideInInspector] public bool _被破盾;
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }

        _被破盾 = false;
        _已经进入初始化 = true;
        var _F = _Data;
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_狼剑客_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_天将_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_天将_攻击().Init(_Data));
    }

    /// <summary>
    /// 由于天将太菜了，会卡在狼狗等远程单位附近，所以我决定阉割一下僵直
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        // With 僵直 at zero, ordinary hits never raise _Curr僵直数值 in the base, so the stagger path
        // there cannot reach its max.
        attackInfo.atk_僵直 = 0;
        base.BeAttack(attackInfo);
    }

    protected override void F_被破盾(AttackInfo attackInfo)
    {
        _Data_鼠校尉._Curr生命_盾 -= attackInfo.atk_生命;
        _Data_鼠校尉.F_设置UI血量_盾(_Data_鼠校尉._Curr生命_盾, _Data_鼠校尉._护盾血量Max, true);
        if (_Data_鼠校尉._Curr生命_盾 <= 0)
        {
            // Unlike the base override, the animator's _有盾 value is not cleared here. The shield
            // is refilled when EnemyState_天将_受击 exits.
            _被破盾 = true;
            ChangeState(EnemyStateName_Type.受击);
        }
    }
}
