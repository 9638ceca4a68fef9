/*
 * Casts the immobilize skill in two timed phases, on targets that 正常移动.F_定身术 stored before
 * switching here. On entry it pays the cooldown and mana and computes the hold duration from the
 * skill data plus a level buff. When the first 0.18 s phase ends, the spell fires once: with buff
 * 104 it freezes every stored target of another camp, otherwise only the single nearest one. The
 * second phase then runs out and returns to 正常移动. If the state is left before the spell fires, the
 * exhaustion sound plays.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_定身术 : Player_StateBase
{
    private float _定身时间;

    private float _Timer1;
    private bool _成功释放;
    private float _Time1 = 0.18f;   // 第一段 有效释放时间
    private float _Time2 = 0.38f;   // 释放总时间

    public PlayerState_定身术()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(101);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_定身术);
        _Timer1 = _Time1;
        // _Timer holds only the second phase, 0.38 − 0.18 = 0.20 s, and counts down only after
        // _Timer1 expires, so the whole cast lasts 0.38 s.
        _Timer = _Time2 - _Time1;
        _NextState = Player_StateName_Type.正常移动;
        _成功释放 = false;
        // Cooldown and mana are spent here on entry, so they are used up even if the state ends
        // before the spell fires.
        _Data.F_设置技能CD(_Data._定身术TimerID, _Data_Player_技能._冷却时间);
        _Data._Curr法力 -= _Data_Player_技能._法力消耗;
        _定身时间 = _Data_Player_技能._持续时间
                + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1401);

    }
    public override void OnExit()
    {
        if (!_成功释放)
        {
            AudioManager.Instance.F_Play_SFX_玩家_力竭();
        }
    }

    public override void OnUpdate()
    {
        if (_Timer1 > 0)
        {
            _Timer1 -= Time.deltaTime;
            if (_Timer1 <= 0)
            {
                _成功释放 = true;
                AudioManager.Instance.F_Play_SFX_玩家_定身术();
                // 判断是否 觉醒
                if (MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(104) > 0.5f)
                {
                    if (_Data._List_定身目标 != null)
                    {
                        foreach (var item in _Data._List_定身目标)
                        {
                            if (item.F_得到阵营() != _Mono._阵营)
                            {
                                item.F_定身(_定身时间);
                            }
                        }
                        // The stored targets are discarded after use; the next cast input in 正常移动
                        // gathers new ones.
                        _Data._List_定身目标 = null;
                    }
                }
                else
                {
                    if (_Data._定身目标 != null)
                    {
                        if (_Data._定身目标.F_得到阵营() != _Mono._阵营)
                        {
                            _Data._定身目标.F_定身(_定身时间);
                        }
                        _Data._定身目标 = null;
                    }
                }
            }
        }
        else
        {
            _Timer -= Time.deltaTime;
            if (_Timer <= 0)
            {
                ChangeState(_NextState);
            }
        }
    }
}
