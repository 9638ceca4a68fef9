/*
 * Holds the 寅虎 parry stance: the body is made heavy, and 神力 drains per second by move 200204's
 * 气力消耗, on top of the outer drain. Stun hits are parried for 蓄力 instead of dealing damage, and
 * releasing jump leaves the stance.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_化形_寅虎_格挡 : PlayerState_化形_Base  
{

    DataInfo_Player招式 格挡;

    public PlayerState_化形_寅虎_格挡() 
    {
        格挡= MyDataManager.F_Get_Player_招式系数(200204);
	}

	public override void OnEnter()
    {
        // Mass 999 means collisions barely move the body; OnExit restores 5.
        _Data._Rb2D.mass = 999;
        _Data._Mono组件_化形._Ani.Play("Player_振刀",0,0);
    }

    public override void OnUpdate()
    {
        _Data._Curr神力 -=格挡._气力消耗 * Time.deltaTime;
        if (_Data._Curr神力<=0)
        {
            _Data.F_退出化形();
        }
    }

    public override void OnExit()
    {
        _Data._Rb2D.mass = 5;
    }

    public override void F_跳跃Up()
    {
        F_化形_ChangeState(TypeName_化形.正常移动);
    }


    public override void BeAttack(AttackInfo attackInfo)
    {
        #region 处理寅虎振刀
        // Only hits with stun are parried; all other hits take the shared damage path.
        if (attackInfo.atk_有僵直)
        {
            //保持对上 受击后 应该要对这面面对的是 敌人前
            _Data._MonoPlayer.F_玩家转向(attackInfo.atk_Pos.x - _Data._MonoPlayer.transform.position.x);

            _Data._Mono组件_化形._Ani.Play("Player_振刀", 0,0);
            // The 蓄力 setter clamps the result to its max.
            _Data._Curr蓄力 += 格挡._棍势值;
        }
        #endregion
        else
        {
            base.BeAttack(attackInfo);
        }
    }

}
