/*
 * Second light-combo step, with the same flow as the first. On entry it plays the clip, lunges,
 * sets knockback and picks a full or reduced hit coefficient from 气力. Inputs queue the follow-up
 * in _NextState, and OnUpdate switches to it once _Timer runs out. The differences are a flat
 * lunge of 6 with no distance buff, knockback 7, entry 1003, and a combo window that points at
 * 轻棍3. Hits add to _Curr蓄力 until OnExit unsubscribes.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_轻棍2 : Player_StateBase
{
    DataInfo_Player招式 _力竭系数;
    DataInfo_Player招式 _力竭系数_气息不绝;

    public PlayerState_轻棍2()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1003);
        _力竭系数 = MyDataManager.F_Get_Player_招式系数(1001);

        _力竭系数_气息不绝 = _Data_Player_招式系数 * MyDataManager._I._SOData_PlayerLevel.F_Geto_PlayerLevel_Buff((int)Player_Buff_Level_ID._气息不绝)._每一级数值;
    }

    public override void OnEnter()
    {
        _Ani.Play(AniID._Player_轻攻击2);
        _Rb2D.velocity = Vector2.zero;
        this.F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 6, 0f);

        _Mono组件._C_攻击判断._击退力度 = 7f;

        // Below the move's 气力 cost, entry 1001 or its 气息不绝 variant replaces the normal
        // coefficient, and a tip and sound are played.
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
        _Timer = _Data._Dict_AniName_time["轻攻击2"] * rate;
        _Ani.speed = 1f / rate;
        _NextState = Player_StateName_Type.正常移动;
        // Shared _Data keeps a combo window 0.3 s longer than this attack and names 轻棍3 as the
        // step it leads to.
        _Data._State_攻击连段_判定Timer = _Timer + 0.3f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍3;

        _Data._重攻击衔接切手技 = true;
    }

    public override void F_攻击命中回调()
    {
        // Example: a 棍势值 of 10 with a 0.5 buff adds 10 × 1.5 = 15 to _Curr蓄力 per hit.
        _Data._Curr蓄力 += _Data_Player_招式系数._棍势值 * (1f + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._轻棍积蓄比率));
    }

    public override void OnExit()
    {
        _Ani.speed = 1f;
        // Animator speed is restored because OnEnter changed it, and the hit handler is removed so
        // later hits don't add 蓄力 for this move.
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // 破棍式 was only queued while at least one 豆子 was held; one is spent when the switch
            // happens.
            if (_NextState == Player_StateName_Type.破棍式)
            {
                ChangeToState(Player_StateName_Type.破棍式);
                _Data._Curr豆子--;
            }
            else if (_NextState == Player_StateName_Type.轻棍3)
            {
                ChangeToState(Player_StateName_Type.轻棍3);
            }
            else if (_NextState == Player_StateName_Type.精魄)
            {
                ChangeToState(Player_StateName_Type.精魄);
                AudioManager._I.F_Play_SFX_玩家_精魄();
            }
            else
            {
                ChangeState(Player_StateName_Type.正常移动);
            }
        }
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

    public override void F_轻攻击Down()
    {
        _NextState = Player_StateName_Type.轻棍3;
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
