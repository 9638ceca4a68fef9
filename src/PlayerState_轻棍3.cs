/*
 * Third light-combo step, built like the earlier two but with a lunge of 8, knockback 12, entry
 * 1004 and a 0.75 s combo window pointing at 轻棍4. It clears _重攻击衔接切手技, which the earlier steps
 * set. It overrides no light- or heavy-attack handlers, leaves its timing to the base OnUpdate,
 * and still lets a roll cut in at once.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_轻棍3 : Player_StateBase
{
    DataInfo_Player招式 _力竭系数;
    DataInfo_Player招式 _力竭系数_气息不绝;

    public PlayerState_轻棍3()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1004);
        _力竭系数 = MyDataManager.F_Get_Player_招式系数(1001);

        _力竭系数_气息不绝 = _Data_Player_招式系数 * MyDataManager._I._SOData_PlayerLevel.F_Geto_PlayerLevel_Buff((int)Player_Buff_Level_ID._气息不绝)._每一级数值;
    }

    public override void OnEnter()
    {
        _Ani.Play(AniID._Player_轻攻击3);
        _Rb2D.velocity = Vector2.zero;
        this.F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 8, 0f);

        // The earlier steps set this flag to true; this step turns it off.
        _Data._重攻击衔接切手技 = false;
        _Mono组件._C_攻击判断._击退力度 = 12f;

        // When 气力 is short, the hit uses entry 1001, or its 气息不绝 variant when that buff exceeds
        // 0.1.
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
        _Timer = _Data._Dict_AniName_time["轻攻击3"] * rate;
        _Ani.speed = 1f / rate;
        _NextState = Player_StateName_Type.正常移动;
        // This step gets a 0.75 s window after it, against 0.3 s for the first two steps.
        _Data._State_攻击连段_判定Timer = _Timer + 0.75f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍4;
    }

    public override void F_攻击命中回调()
    {
        _Data._Curr蓄力 += _Data_Player_招式系数._棍势值 * (1f + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._轻棍积蓄比率));
    }

    public override void OnExit()
    {
        _Ani.speed = 1f;
        // Undoes both changes from OnEnter: animator speed goes back to 1 and the 蓄力 gain on hit
        // stops.
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void F_精魄()
    {
        if (_Data._IsOk_精魄)
        {
            _NextState = Player_StateName_Type.精魄;
            AudioManager._I.F_Play_SFX_玩家_精魄();
        }
        else
            Debug.LogWarning("精魄 在冷却 或 未解锁");
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void F_翻滚()
    {
        ChangeState(Player_StateName_Type.翻滚);
    }
}
