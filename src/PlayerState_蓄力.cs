/*
 * Heavy-attack charging. While charging, the player moves at the charge speed, or at normal speed
 * when level buff 103 is above 0.1. Stamina drains each frame, and the charge value grows until
 * the bead count reaches the cap read on entry. Letting go or running out of stamina requests a
 * release, which switches to the release state once four beads are held or 0.4 s have passed since
 * entry. On exit, unless _能保留豆子 was set, the beads move to _释放豆子 and the counters reset.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_蓄力 : Player_StateBase
{
    bool _Is释放蓄力;
    float _移动速度_正常;
    float _移动速度_疾奔;
    float _当前移动速度;
    int _当前豆子上限;
    public PlayerState_蓄力() : base()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1011);
        _移动速度_正常 = MyDataManager.Instance._SOData_Player.蓄力移动速度;
        _移动速度_疾奔 = MyDataManager.Instance._SOData_Player.正常移动速度;
    }


    public override void OnEnter()
    {
        _当前豆子上限 = _Data.F_获取当前豆子上限();

        // False marks this as the ordinary charge; the shadow-form charge sets the same flag to
        // true.
        _Data._是影身蓄力 = false;
        _Mono组件._Player_蓄力特效.gameObject.SetActive(true);
        if (MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(103) > 0.1f)
        {
            _当前移动速度 = _移动速度_疾奔;
        }
        else
        {
            _当前移动速度 = _移动速度_正常;
        }


        _Is释放蓄力 = false;
        _Timer = 0.4f;
        _Data._能保留豆子 = false;

        // Paired with the unsubscribe in OnExit, so the bead sounds below play only during this
        // state.
        BELTELIO_EventManager.Instance.Subscribe(
             EventArgs_Player_豆子_Change._EventID,
            F_豆子变化时
            );
    }
    public void F_豆子变化时(BELTELIO_EventArgs args)
    {
        var arg = (EventArgs_Player_豆子_Change)args;
        if (arg._当前Val != 0)
        {
            // The fourth bead has its own sound; any other nonzero count plays the regular bead
            // sound.
            if (arg._当前Val == 4)
            {
                AudioManager.Instance. F_Play_SFX_玩家_玩家攒到第四颗豆子();
            }
            else
            {
                AudioManager.Instance.F_Play_SFX_玩家_蓄力加豆子时();
            }
        }
    }

    public override void OnExit()
    {
        BELTELIO_EventManager.Instance.UnSubscribe(
        EventArgs_Player_豆子_Change._EventID,
    F_豆子变化时
    );

        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        if (_Data._能保留豆子 == false)
        {
            _Data._释放豆子 = _Data._Curr豆子;
            _Data._Curr豆子 = 0;
            _Data._Curr蓄力 = 0;
        }
    }

    public override void OnUpdate()
    {
        if (F_PlayerMove(_当前移动速度))
        {
            _Ani.Play(AniID._Player_跑步);
        }
        else
        {
            _Ani.Play(AniID._Player_站立);
        }

        _Timer -= Time.deltaTime;
        if (_Is释放蓄力 && _Data._Curr豆子 == 4)
        {
            ChangeToState(Player_StateName_Type.释放蓄力);
        }
        else if (_Is释放蓄力 && _Timer <= 0)
        {
            ChangeToState(Player_StateName_Type.释放蓄力);
        }

        _Data._Curr气力 -= _Data_Player_招式系数._气力消耗 * Time.deltaTime;
        if (_Data._Curr气力 <= 0)
        {
            _Is释放蓄力 = true;
        }

        if (_Data._Curr豆子 != _当前豆子上限)
            _Data._Curr蓄力 += (_Data_Player_招式系数._棍势值 + _Data._蓄力额外速度) * Time.deltaTime;
    }

    public override void F_重攻击Up()
    {
        _Is释放蓄力 = true;
    }

    public override void F_翻滚()
    {
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        ChangeState(Player_StateName_Type.翻滚);
    }
}
