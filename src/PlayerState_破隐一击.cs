/*
 * Dash-strike player state: entering slows time to 0.8, faces the input direction, launches
 * horizontally at speed 50 and arms the attack checker with damage, cost and a hit handler. Exit
 * restores time and detaches the handler.
 */
using BELTELIO;
using UnityEngine;
using UnityEngine.InputSystem;

public class PlayerState_破隐一击 : Player_StateBase
{
    public PlayerState_破隐一击()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1017); 
    }

    public override void OnEnter()
    {
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_破隐一击();
        Time.timeScale = 0.8f; 
        _Ani.Play(AniID._Player_破影一击);  
        _Rb2D.velocity = Vector2.zero;
        F_玩家转向(MyInputManager.Horizontal);
        // Facing is read only after F_玩家转向 runs; facing left gives velocity (-50, 0).
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 50, 0);
        // One 0.33 value sets both the timer and the camera effect length.
        _Timer = 0.33f ;
        BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕缩放_闪一下(_Timer,1); 

        _NextState = Player_StateName_Type.正常移动;
        _Data._重攻击衔接切手技 = false;
        _Mono组件._C_攻击判断._击退力度 = 12;
        F_创建攻击命中回调(false);
    }

    public override void F_创建攻击命中回调(DataInfo_Player招式 Data_Player招式_系数, bool 是强破坏力 = false)
    {
        // Example: attack 100, coefficient 1.5, level buff 10 gives damage 160.
        _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * Data_Player招式_系数._伤害系数+ BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1701);
        _Data._Curr气力 -= Data_Player招式_系数._气力消耗;
        // Added with +=, so OnExit must remove it, or each entry would stack another subscription.
        _Mono组件._C_攻击判断._攻击命中回调 += F_攻击命中回调;
        _Mono组件._C_攻击判断._僵直伤害 = Data_Player招式_系数._僵直伤害;
    }

    public override void F_攻击命中回调()
    {
        base.F_攻击命中回调(); 
        BELTELIO_MonoSingleton<CameraController>.Instance.F_屏幕震动(0.5f,0.1f,10,true);  

    }

    public override void OnExit()
    {
        Time.timeScale = 1;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void F_翻滚()
    {
        // A roll request leaves this state at once via ChangeState.
        ChangeState(Player_StateName_Type.翻滚);
    }

}
