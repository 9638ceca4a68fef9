/*
 * Jump state. It sets the airborne flag, spends stamina, steers horizontally at speed 5 and
 * returns to normal movement when a timer taken from the jump animation time runs out. Either
 * attack button pressed during the jump switches to the jump heavy attack.
 */
using UnityEngine;

public class PlayerState_跳跃 : Player_StateBase
{
    public PlayerState_跳跃() : base()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1013);
    }

    float _跳跃移动速度 = 5;
    public override void OnEnter()
    {
        _Data._Is腾空 = true;
        _Ani.Play(AniID._Player_跳跃);
        _Timer = _Data._Dict_AniName_time["跳跃"];
        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗;
        AudioManager.Instance.F_Play_SFX_玩家_跳跃_翻滚();
    }


    public override void OnExit()
    {
        _Data._Is腾空 = false;

    }

    public override void OnUpdate()
    {
        F_PlayerMove(_跳跃移动速度, false);
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(Player_StateName_Type.正常移动);
        }
    }

    public override void F_轻攻击Down()
    {
        ChangeToState(Player_StateName_Type.跳跃重击);
    }

    public override void F_重攻击Down()
    {
        ChangeToState(Player_StateName_Type.跳跃重击);
    }
}
