/*
 * Spinning staff guard. Entry subscribes the hit callback, grants ranged immunity, turns on
 * projectile reflection when buff 101 is set, and caches the charge gained per hit. Each frame the
 * player moves at speed 4 with the matching animation. Releasing the input or draining stamina
 * returns to 正常移动, and OnExit undoes the flags and the subscription.
 */
using UnityEngine;
using BELTELIO;
using DG.Tweening;

/// <summary>
/// [棍花] Z棍
/// </summary>
public class PlayerState_棍花 : Player_StateBase
{
    /// <summary>
    ///  棍势值
    /// </summary>
    private float _棍势值;

    public PlayerState_棍花()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1010);
    }

    public override void OnEnter()
    {
        F_创建攻击命中回调();

        _Data._Is免疫远程 = true;
        if (MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(101) > 0.5f)
        {
            _Mono._m开启反弹弹道 = true;
        }

        // The charge per hit is the move's base 棍势值 plus buff 1101's value, computed once per
        // spin.
        _棍势值 = _Data_Player_招式系数._棍势值 + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1101);
    }

    public override void F_攻击命中回调()
    {
        _Data._Curr蓄力 += _棍势值;
    }

    public override void OnExit()
    {
        _Mono._m开启反弹弹道 = false;
        _Data._Is免疫远程 = false;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        if (F_PlayerMove(4))
        {
            _Ani.Play(AniID._Player_移动棍花);
        }
        else
        {
            _Ani.Play(AniID._Player_棍花);
        }

        // Stamina drains at the move's stamina cost per second; at 2 or below the spin stops.
        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗 * Time.deltaTime;
        // 结束【棍花】状态
        if (_Data._Curr气力 <= 2)
        {
            ChangeState(Player_StateName_Type.正常移动);
        }
    }
    public override void F_棍花Up()
    {
        ChangeState(Player_StateName_Type.正常移动);
    }
}
