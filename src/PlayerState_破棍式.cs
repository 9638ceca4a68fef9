/*
 * A counter strike. The player hops backward against the facing direction and can 识破 for as long
 * as the animation timer runs. A hit records that something was struck, and adds a bean when 识破
 * succeeded. Heavy or light presses only record a follow-up. In the last 0.1 s the move chains
 * into 斩棍式 (given a hit and a bean) or 轻棍1; otherwise it returns to 正常移动 at zero.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_破棍式 : Player_StateBase
{
    public PlayerState_破棍式()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1015);
    }

    public override void OnEnter()
    {
        _Rb2D.mass = 0x270F;
        _Mono组件._C_攻击判断._击退力度 = 14;
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        // The sign is opposite to the facing just set: when facing right, the velocity is −10, so
        // the player slides backward.
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? -1 : 1) * 10, 0);
        _Data._可以识破 = true;
        _Ani.Play(AniID._Player_破棍式);
        _Timer = _Data._Dict_AniName_time["破棍式"];
        _NextState = Player_StateName_Type.正常移动;
        _Data._识破_打中人 = false;
        _Mono组件._C_攻击判断._击退力度 = 6;

        _Data._State_攻击连段_判定Timer = _Timer + 0.3f;
        _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍1;
        _Data._重攻击衔接切手技 = false;

        F_创建攻击命中回调();
    }
    public override void F_攻击命中回调()
    {
        base.F_攻击命中回调();
        _Data._识破_打中人 = true;
        if (_Data._成功识破)
        {
            _Data._Curr豆子++;
        }
    }
    public override void OnExit()
    {
        _Rb2D.mass = 5;
        _Data._可以识破 = false;

        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
        _Data._成功识破 = false;

        _Rb2D.drag = 5;
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // This runs every frame of the final 0.1 s. If a 斩棍式 follow-up lacks a hit or a bean,
        // nothing chains and the timer runs down to 正常移动.
        if (_Timer <= 0.1f)
        {
            if (_Data._识破_打中人
                && _NextState == Player_StateName_Type.斩棍式
                && _Data._Curr豆子 >= 1)
            {
                ChangeToState(Player_StateName_Type.斩棍式);
                // The bean is spent only when 斩棍式 is actually entered.
                _Data._Curr豆子--;
            }
            else if (_NextState == Player_StateName_Type.轻棍1)
            {
                ChangeState(Player_StateName_Type.轻棍1);
            }
        }
        if (_Timer <= 0)
        {
            ChangeState(Player_StateName_Type.正常移动);
        }
    }
    public override void F_重攻击Down()
    {
        _NextState = Player_StateName_Type.斩棍式;
    }
    public override void F_轻攻击Down()
    {
        _NextState = Player_StateName_Type.轻棍1;
    }
}
