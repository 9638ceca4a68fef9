/*
 * A boss with two phases, built on EnemyAI_Boss. F_添加状态 registers the five shared boss states and
 * resets to phase one with _List_招式名字_1 and the glow object off. BeAttack switches once to phase
 * two when health falls to 60% of max. The switch swaps the move list read by _Enemy出招控制器, speeds
 * the animator to 1.2, shortens the standing and chase time ranges, calls F_招式_召唤分身 on neither
 * state but F_计算攻击欲望 on both, and turns the glow on. In phase two F_定身 replaces any freeze time
 * with 0.33 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI_大圣残躯 : EnemyAI_Boss
{
    public override Enum_对话 _对话类型_见面 => Enum_对话.大圣残躯boss战前;
    
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_Boss_攻击().Init(_Data));
        _GO_发光器.SetActive(false);
        _是二阶段 = false;
        _Data._Mono组件._Enemy出招控制器._List_招式名字 = _List_招式名字_1;
    }

    public override void F_播放BossBGM()
    {
        Debug.LogError("F_Play_BGM_大圣残躯");
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_大圣残躯();
    }

    bool _是二阶段;
    public List<string> _List_招式名字_1;
    public List<string> _List_招式名字_2;
    public GameObject _GO_发光器;
    public EnemyAI_大圣残躯_分身 _EnemyAI_大圣残躯_分身;
    int 分身方向 = 1;
    /// <summary>
    /// Index 1 picks a random side, and any other index flips the previous side. A run of summons
    /// 1, 2, 3 could give +1, -1, +1.
    /// </summary>
    public void F_招式_召唤分身(int index)
    {
        // 第一次 出现在 两边 接下来 反向
        if (index == 1)
        {
            分身方向 = Random.value < 0.5 ? 1 : -1;
        }
        else
        {
            分身方向 *= -1;
        }

        var 玩家位置 = (Vector2)_Data._Pos_追击目标位置;
        // The offset is 3 to 5 units on the chosen side and 2 units below the chase target's
        // position, because both bounds of the vertical range are -2.
        var vec = new Vector2(Random.Range(3f, 5f) * 分身方向, Random.Range(-2f, -2f));
        EnemyAI_大圣残躯_分身 gen = GameObject.Instantiate<EnemyAI_大圣残躯_分身>(_EnemyAI_大圣残躯_分身, 玩家位置 + vec, Quaternion.identity);
        DataInfo_Enemy招式数值 一次 = BELTELIO.BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(28020);
        // Damage and knockback for move 28020 are written into the boss's own C_攻击判断 first, then
        // handed to the clone.
        _Data._Mono组件._C_攻击判断._伤害 = _Data._Atk * 一次._伤害系数;
        _Data._Mono组件._C_攻击判断._击退力度 = 一次._击退力度;
        gen.F_初始化(index, _Data._Tsf_追击目标, _Data._Mono组件._C_攻击判断._伤害, _Data._Mono组件._C_攻击判断._击退力度);
    }
    float _二阶段血量 = 0.6f;
    public override void F_定身(float 时间)
    {
        if (_是二阶段)
        {
            时间 = 0.33f;
        }
        base.F_定身(时间);
    }
    public override void BeAttack(AttackInfo attackInfo)
    {
        base.BeAttack(attackInfo);
        if (_是二阶段)
        {
            return;
        }
        // With _MaxHP 1000, the first hit that leaves 600 or less triggers the switch. After that,
        // _是二阶段 returns early, so the switch never repeats.
        if (_Data._Curr生命 <= _Data._MaxHP * _二阶段血量)
        {
            _是二阶段 = true;
            _Data._Mono组件._Ani.speed = 1.2f;
            _Data._Mono组件._Enemy出招控制器._List_招式名字 = _List_招式名字_2;
            _Data._站立时间_x = 0.1f;
            _Data._站立时间_y = 0.2f;
            _Data._追击时间_x = 0.1f;
            _Data._追击时间_y = 0.2f;
            (_FSM.states[EnemyStateName_Type.站立] as EnemyState_Boss_站立).F_计算攻击欲望();
            (_FSM.states[EnemyStateName_Type.追击] as EnemyState_Boss_追击).F_计算攻击欲望();
            _GO_发光器.SetActive(true);
        }
    }
}
