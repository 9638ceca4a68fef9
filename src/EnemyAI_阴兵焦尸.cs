/*
 * Adds a disguise option to the 狼剑客 enemy. Inspector settings decide whether it starts disguised
 * and whether it attacks straight after revealing itself, and that second choice can be a coin
 * flip. Init and F_重置 copy the settings into runtime flags. Its 站立 and 受击 states read and clear
 * those flags, so every reset restores the disguise.
 */
using System;
using UnityEngine;

public class EnemyAI_阴兵焦尸 : EnemyAI_狼剑客
{
    public bool _设置_是伪装;

    [Tooltip("解除伪装后直接攻击")]
    public bool _设置_解除伪装后直接攻击;
    [Tooltip("忽略上一个选项的设置")]
    public bool _设置_开启随机_解除伪装后直接攻击;

    [HideInInspector]
    public bool _是伪装;
    [HideInInspector]
    public bool _解除伪装后直接攻击;

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }

        _是伪装 = _设置_是伪装;
        if (_设置_开启随机_解除伪装后直接攻击)
        {
            // Random.value lies in [0,1], so this is an even 50/50 draw, made again on every Init
            // and every reset.
            _解除伪装后直接攻击 = UnityEngine.Random.value < 0.5f ? true : false;
        }
        else
        {
            _解除伪装后直接攻击 = _设置_解除伪装后直接攻击;
        }

        _已经进入初始化 = true;
        var _F = _Data;
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data));
        // Only 散步 and 追击 are shared with 狼剑客. Death, standing, hit reaction and attack all use
        // 阴兵焦尸-specific states.
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_阴兵焦尸_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_阴兵焦尸_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_阴兵焦尸_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_阴兵焦尸_攻击().Init(_Data));
    }

    public override void F_重置()
    {
        // Restores the runtime flags from the inspector settings before the shared reset runs,
        // matching what Init does.
        _是伪装 = _设置_是伪装;
        if (_设置_开启随机_解除伪装后直接攻击)
        {
            _解除伪装后直接攻击 = UnityEngine.Random.value < 0.5f ? true : false;
        }
        else
        {
            _解除伪装后直接攻击 = _设置_解除伪装后直接攻击;
        }

        base.F_重置();
    }
}
