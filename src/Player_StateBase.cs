/*
 * Base for player states, holding shortcuts to the controller, components, rigidbody and animator
 * through _Data. It forwards state changes and movement to PlayerController and runs a countdown
 * that moves to _NextState. It also loads the attack hit box with a move's damage, stagger and
 * flag, deducts that move's stamina cost, and adds charge on each hit. Input hooks are empty
 * virtuals that each state overrides as needed.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// 玩家状态基类/ 输入钩子默认什么都不做，由各状态重写/
/// </summary>
public class Player_StateBase : BELTELIO_State<Player_StateBase, Player_StateData>
{
    protected float _Timer;
    protected Player_StateName_Type _NextState;

    public DataInfo_Player招式 _Data_Player_招式系数;
    public DataInfo_Player技能 _Data_Player_技能;

    public PlayerController _Mono => _Data._Mono;
    public PlayerMono组件 _Mono组件 => _Data._Mono组件;
    public Rigidbody2D _Rb2D => _Mono组件._Rb2D;
    public Animator _Ani => _Mono组件._Ani;

    public void ChangeState(Player_StateName_Type stateName)
    {
        _Mono.ChangeState(stateName);
    }

    public void ChangeToState(Player_StateName_Type stateName)
    {
        _Mono.ChangeToState(stateName);
    }

    public bool F_PlayerMove(float speed, bool can转向 = true)
    {
        return _Mono.F_PlayerMove(speed, can转向);
    }

    public void F_玩家转向(float x)
    {
        _Mono.F_玩家转向(x);
    }

    /// <summary>
    /// 计时结束后进入_NextState/
    /// </summary>
    public override void OnUpdate()
    {
        // States set _Timer and _NextState when they start; a state left at 0 switches on its
        // first update. For example, _Timer 0.5 at 60 frames per second switches after about 30
        // frames.
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
            ChangeState(_NextState);
    }

    public virtual void BeAttack(AttackInfo attackInfo)
    {
        _Data.BeAttack(attackInfo);
    }

    #region 攻击命中
    /// <summary>
    /// 用当前招式系数设置攻击判断/
    /// </summary>
    public void F_创建攻击命中回调(bool 是强破坏力 = false)
    {
        // Uses the move data stored on this state.
        F_创建攻击命中回调(_Data_Player_招式系数, 是强破坏力);
    }

    public virtual void F_创建攻击命中回调(DataInfo_Player招式 Data_Player招式_系数, bool 是强破坏力 = false)
    {
        // Damage is attack power times the move's damage factor, so 100 × 1.5 gives 150. Stamina
        // is subtracted here, once per call.
        _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * Data_Player招式_系数._伤害系数;
        _Data._Curr气力 -= Data_Player招式_系数._气力消耗;
        // The callback is added with +=, so calling this twice without removing it makes a single
        // hit run it twice.
        _Mono组件._C_攻击判断._攻击命中回调 += F_攻击命中回调;
        _Mono组件._C_攻击判断._僵直伤害 = Data_Player招式_系数._僵直伤害;
        _Mono组件._C_攻击判断._是强破坏力 = 是强破坏力;
    }

    /// <summary>
    /// 命中后积攒棍势/
    /// </summary>
    public virtual void F_攻击命中回调()
    {
        // Always adds _Data_Player_招式系数's charge value, even when the hit box was set up with
        // other move data through the overload.
        _Data._Curr蓄力 += _Data_Player_招式系数._棍势值;
    }
    #endregion

    #region 输入
    public virtual void F_喝酒() { }
    public virtual void F_定身术() { }
    public virtual void F_隐身() { }
    public virtual void F_猴子猴孙() { }
    public virtual void F_化形() { }
    public virtual void F_精魄() { }
    public virtual void F_装备AK() { }
    public virtual void F_出租云() { }
    public virtual void F_跳跃Down() { }
    public virtual void F_跳跃Up() { }
    public virtual void F_特殊操作_1() { }
    public virtual void F_轻攻击() { }
    public virtual void F_轻攻击Down() { }
    public virtual void F_轻攻击Up() { }
    public virtual void F_翻滚() { }
    public virtual void F_棍花Down() { }
    public virtual void F_棍花Up() { }
    public virtual void F_重攻击Down() { }
    public virtual void F_重攻击Up() { }
    public virtual void F_拿起爆竹() { }
    public virtual void F_外部施加跳跃高度(float 高度) { }
    #endregion
}
