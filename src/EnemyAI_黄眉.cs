using BELTELIO;
using UnityEngine;

/// <summary>
/// 黄眉: one stage of C_Boss生成器_黄眉's chain. A stage whose _死亡转阶段 is set dies into the next
/// stage (EnemyState_黄眉_死亡). While _金身 holds, hits land at 20% without stagger or freeze, and a
/// heavy hit breaks it. Moves come from Enemy出招控制器 and end through animation events.
/// </summary>
public class EnemyAI_黄眉 : EnemyAI_Boss, IBoss
{
    public Enum_对话 _This_对话类型_见面;
    public Enum_对话 _This_对话类型_死亡;

    public override Enum_对话 _对话类型_见面 => _This_对话类型_见面;
    public override Enum_对话 _对话类型_死亡 => _This_对话类型_死亡;

    /// <summary>
    /// 死亡后进入下一阶段(前两个黄眉)
    /// </summary>
    public bool _死亡转阶段;

    /// <summary>
    /// 金身
    /// </summary>
    [HideInInspector] public bool _金身;

    public float _生成时金身时间 = 5f;

    public ParticleSystem _PS_消散粒子;

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_黄眉_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_Boss_攻击().Init(_Data));
        _PS_消散粒子.Stop();
    }

    /// <summary>
    /// 黄眉特殊调用: 第一阶段以金身登场
    /// </summary>
    public void F_特殊调用1()
    {
        F_Ani_开启金身(_生成时金身时间);
    }

    /// <summary>
    /// 动画事件: 开启金身若干秒
    /// </summary>
    public void F_Ani_开启金身(float 时间)
    {
        _金身 = true;
        CancelInvoke(nameof(F_金身结束));
        Invoke(nameof(F_金身结束), 时间);
    }

    public void F_金身结束()
    {
        _金身 = false;
    }

    public override void F_定身(float 时间)
    {
        if (_金身) return;
        base.F_定身(时间);
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_金身 && !_Data._Is死亡)
        {
            AudioManager.Instance.F_Play_SFX_打铁_1();
            // A heavy hit breaks the golden body and lands in full; any other hit lands at 20%
            // and cannot stagger.
            if (attackInfo.atk_强破坏力)
            {
                F_金身结束();
            }
            else
            {
                attackInfo.atk_生命 *= 0.2f;
                attackInfo.atk_有僵直 = false;
            }
        }
        base.BeAttack(attackInfo);
    }
}
