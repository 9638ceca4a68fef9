/*
 * First step of the light-attack combo. On entry it plays the clip, lunges along the facing
 * direction, sets knockback and wires up hit damage, falling back to a reduced coefficient when
 * _Curr气力 is below the move's cost. While the attack plays, the input handlers only record the
 * follow-up in _NextState. OnUpdate counts _Timer down and then switches to that state, or to 正常移动
 * if nothing was queued. Each hit adds to _Curr蓄力 until OnExit detaches the handler.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_轻棍1 : Player_StateBase
{
    DataInfo_Player招式 _力竭系数;
    DataInfo_Player招式 _力竭系数_气息不绝;

    public PlayerState_轻棍1()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1002);
        _力竭系数 = MyDataManager.F_Get_Player_招式系数(1001);

        // The 气息不绝 variant is this move's own coefficient (entry 1002) scaled by the buff's
        // per-level value, computed once when the state object is built.
        _力竭系数_气息不绝 = _Data_Player_招式系数 * MyDataManager._I._SOData_PlayerLevel.F_Geto_PlayerLevel_Buff((int)Player_Buff_Level_ID._气息不绝)._每一级数值;
    }

    public override void OnEnter()
    {
        _Ani.Play(AniID._Player_轻攻击1);
        // Velocity is zeroed and facing updated before the lunge, so the lunge's sign follows the
        // newly chosen direction; the lunge is 6 plus the attack-distance buff.
        _Rb2D.velocity = Vector2.zero;
        this.F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * (6f + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._轻棍攻击距离)), 0f);

        _Mono组件._C_攻击判断._击退力度 = 6f;

        // When 气力 is short, the hit is still created, but with entry 1001, or with the 气息不绝
        // variant when that buff's value exceeds 0.1.
        if (_Data._Curr气力 < _Data_Player_招式系数._气力消耗)
        {
            if (MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._气息不绝) > 0.1f)
                F_创建攻击命中回调(_力竭系数_气息不绝, false);
            else
                F_创建攻击命中回调(_力竭系数, false);
            EventArgs_Player状态提示.Trigger("气力不足!", _Data._Mono组件._TipsUI);
            AudioManager._I.F_Play_SFX_玩家_力竭();
        }
        else
            F_创建攻击命中回调(false);

        float rate = _Data._轻攻击速度;
        // The timer scales with rate while animator speed is its inverse, so the clip ends
        // together with the timer: clip length 0.6 and rate 1.25 give 0.75 s at speed 0.8.
        _Timer = _Data._Dict_AniName_time["轻攻击1"] * rate;
        _Ani.speed = 1f / rate;
        _NextState = Player_StateName_Type.正常移动;
        // The combo window kept in shared _Data outlasts this attack by 0.3 s and names 轻棍2 as the
        // next step.
        _Data._State_攻击连段_判定Timer = _Timer + 0.3f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍2;

        _Data._重攻击衔接切手技 = true;
    }

    public override void F_攻击命中回调()
    {
        _Data._Curr蓄力 += _Data_Player_招式系数._棍势值 * (1f + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._轻棍积蓄比率));
    }

    public override void OnExit()
    {
        _Ani.speed = 1f;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // If several inputs arrive during the attack, the last one wins. 破棍式 could only be
            // queued while at least one 豆子 was held, and one is spent as the switch happens.
            if (_NextState == Player_StateName_Type.破棍式)
            {
                ChangeToState(Player_StateName_Type.破棍式);
                _Data._Curr豆子--;
            }
            else if (_NextState == Player_StateName_Type.轻棍2)
                ChangeToState(Player_StateName_Type.轻棍2);
            else if (_NextState == Player_StateName_Type.精魄)
            {
                ChangeToState(Player_StateName_Type.精魄);
                AudioManager._I.F_Play_SFX_玩家_精魄();
            }
            else ChangeState(Player_StateName_Type.正常移动);
        }
    }

    public override void F_轻攻击Down()
    {
        _NextState = Player_StateName_Type.轻棍2;
    }

    public override void F_精魄()
    {
        Debug.Log("尝试释放>>>>>精魄");
        if (_Data._IsOk_精魄)
        {
            _NextState = Player_StateName_Type.精魄;
            AudioManager._I.F_Play_SFX_玩家_精魄();
        }
        else
            Debug.LogWarning("精魄 在冷却 或 未解锁");
    }

    public override void F_重攻击Down()
    {
        if (_Data._Curr豆子 >= 1)
            _NextState = Player_StateName_Type.破棍式;
    }

    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
}
