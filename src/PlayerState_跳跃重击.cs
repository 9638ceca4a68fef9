/*
 * Jump heavy attack. On entry it turns toward the horizontal input and dashes 30 units per second
 * toward the facing side. It also moves the hit trigger to layer 17, sets knockback to 8 and
 * registers a hit callback. OnExit puts the trigger back on layer 7, clears both flags and removes
 * the callback.
 */
using UnityEngine;
public class PlayerState_跳跃重击 : Player_StateBase
{
    float _EnterDrag;
    public PlayerState_跳跃重击() : base()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1014);
    }
    public override void OnEnter()
    {
        _Mono组件._GO_CO_攻击判断触发器.layer = 17;
        _Data._Is腾空 = true;
        _Data._释放蓄力状态 = true;
        F_玩家转向(MyInputManager.Horizontal);
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_跳跃重击);
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 30, 0);
        _Timer = _Data._Dict_AniName_time["跳跃重击"];
        _NextState = Player_StateName_Type.正常移动;
        _Mono组件._C_攻击判断._击退力度 = 8;
        F_创建攻击命中回调(false);
    }


    public override void OnExit()
    {
        _Mono组件._GO_CO_攻击判断触发器.layer = 7;
        _Data._Is腾空 = false;
        _Data._释放蓄力状态 = false;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}
