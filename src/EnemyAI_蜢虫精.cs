/*
 * Adds a cocoon mode to the 狼剑客 behaviour. While _茧状态 is set, the 蜢虫精 standing state idles as a
 * cocoon. A non-fatal hit or that state's own roll calls F_取消茧状态, which clears the cocoon, raises
 * _下次攻击_破茧攻击 and jumps straight to the attack state. F_重置 and Init restore the cocoon from _需要隐藏.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyAI_蜢虫精 : EnemyAI_狼剑客
{
    [HideInInspector]
    public bool _茧状态;
    [HideInInspector]
    public bool _下次攻击_破茧攻击;
    public bool _需要隐藏 = true;
    public float _追击速度 = 6;

    public override void BeAttack(AttackInfo attackInfo)
    {
        base.BeAttack(attackInfo);
        // This check runs after base handling has applied damage, so a killing blow does not force
        // the enemy into the attack state.
        if (_Data._Curr生命 > 0 && _茧状态)
        {
            F_取消茧状态();
        }
    }

    public override void F_重置()
    {
        base.F_重置();
        // After a reset, an enemy with _需要隐藏 set starts in cocoon again.
        _茧状态 = _需要隐藏;
        _下次攻击_破茧攻击 = false;
    }

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }
        _已经进入初始化 = true;
        var data = _Data;
        _茧状态 = _需要隐藏;

        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_蜢虫精_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        EnemyState_Base state = new EnemyState_石苍苍_追击().Init(_Data);
        ((EnemyState_石苍苍_追击)state)._Speed = _追击速度;
        _FSM.AddState(EnemyStateName_Type.追击, state);
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_蜢虫精_攻击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_狼剑客_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data));
    }

    public void F_取消茧状态()
    {
        _茧状态 = false;
        _下次攻击_破茧攻击 = true;
        // This skips chase, so the enemy attacks from wherever it stands.
        ChangeState(EnemyStateName_Type.攻击);
    }
}
