using BELTELIO;
using UnityEngine;

/// <summary>
/// 虎先锋: a boss whose attack state holds the 铜头铁臂 stance; a hit on the stance is parried and
/// clears _Is铜头铁臂, which the attack state reads as the cue for its counter.
/// </summary>
public class EnemyAI_虎先锋 : EnemyAI_Boss
{
    public override Enum_对话 _对话类型_见面 => Enum_对话.虎先锋前置对话;

    /// <summary>
    /// 铜头铁臂中
    /// </summary>
    [HideInInspector] public bool _Is铜头铁臂;

    public C_弹道 _C_弹道_血龙卷Prefab;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_虎先锋_攻击().Init(_Data));
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        //铜头铁臂：挡下这一击，清掉标记让攻击状态反击
        if (_Is铜头铁臂)
        {
            _Is铜头铁臂 = false;
            _BeAttack_Pos = attackInfo.atk_Pos;
            CameraController.Instance.F_屏幕震动(0.25f, 0.15f, 12, true);
            return;
        }
        base.BeAttack(attackInfo);
    }
}
