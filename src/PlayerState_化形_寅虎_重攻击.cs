/*
 * Implements the 寅虎 charged heavy attack. Holding builds 蓄力 while draining 神力 with reduced damage
 * taken, and releasing performs one scaled lunge slash before returning to movement.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class PlayerState_化形_寅虎_重攻击 :PlayerState_化形_Base
{

    DataInfo_Player招式 蓄力;
    DataInfo_Player招式 蓄力下劈;

    public PlayerState_化形_寅虎_重攻击()
    {
        蓄力 = MyDataManager.F_Get_Player_招式系数(200205);
        蓄力下劈 = MyDataManager.F_Get_Player_招式系数(200206);
    }

    public override void OnEnter()
    {
        // Turns on the scaled-damage, no-stagger rule in PlayerState_化形Data.BeAttack until OnExit.
        _Data._释放蓄力状态 = true;
        _本次蓄力已经释放=false;
        _Data._Rb2D.mass = 999;
        _Data._Mono组件_化形._Ani.Play("Player_蓄力",0,0);
    }

    public override void OnUpdate()
    {
        // Charging stops once the attack is released; running out of 神力 while charging ends the
        // form.
        if (!_本次蓄力已经释放)
        {
            _Data._Curr神力 -= 蓄力._气力消耗 * Time.deltaTime;
            _Data._Curr蓄力 += 蓄力._棍势值 * Time.deltaTime;
            if (_Data._Curr神力 <= 0)
            {
                _Data.F_退出化形();
            }
        }
    }

    public override void OnExit()
    {
        _Data._释放蓄力状态 = false;
        _Data._Rb2D.mass = 5;
    }

    bool _本次蓄力已经释放=false;
    public override void F_重攻击Up()
    {
        if (_本次蓄力已经释放)
        {
            return;
        }
        _Data.F_Move_不播放动画();
        // Must run before the scaling below, because it writes the unscaled damage and also spends
        // 神力.
        _Data.F_设置攻击(蓄力下劈);
        // The fill ratio has a floor of 0.2: 3 of 10 gives 0.3, and 1 of 10 gives 0.2.
        float _积蓄系数 = _Data._Curr蓄力 / _Data._Max蓄力;
        if (_积蓄系数 < .2f)
        {
            _积蓄系数 = .2f;
        }
        
        _Data._Mono组件_化形._C_攻击判断._伤害 *= _积蓄系数;
        _Data._Mono组件_化形._C_攻击判断._僵直伤害 *= _积蓄系数;
        _Data._Curr蓄力 = 0;

        _Data._Mono组件_化形.StartCoroutine(Cor_蓄力下劈());

        _Data._释放蓄力状态 = true;
        _本次蓄力已经释放 = true;
    }

    IEnumerator Cor_蓄力下劈()
    {
        _Data._Mono组件_化形._Ani.Play("Player_蓄力下劈");
        // The direction is captured before the wait, so turning during the wait does not change
        // the lunge.
        Vector2 currDir = new Vector2((_Data._朝向右边 ? 1 : -1), 0);
        yield return new WaitForSeconds(0.25f);
        _Data._Rb2D.velocity = currDir * 16;
        yield return new WaitForSeconds(.5f);
        // Leaving through 正常移动 runs OnExit, which clears the charge flag and restores the mass.
        F_化形_ChangeState(TypeName_化形.正常移动);
    }
}
