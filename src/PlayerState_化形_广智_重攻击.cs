/*
 * Runs the 广智 重攻击 in one of three variants, 突刺, 撑杆跳 or 大风车, selected by _重击选项 when the state is
 * entered. Each variant is a coroutine on the 化形 component that plays its animations and sets
 * velocities on timed steps, then returns to 正常移动. OnExit undoes what the variants change: the
 * collision ignore between layers 6 and 3, drag, the charge-release flag and the chosen option. It
 * also stops every coroutine on that component, so leaving early cuts a variant off mid-step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState_化形_广智_重攻击 : PlayerState_化形_Base
{
    DataInfo_Player招式 突刺;
    DataInfo_Player招式 撑杆跳;
    DataInfo_Player招式 大风车;

    public PlayerState_化形_广智_重攻击()
    {
        突刺 = MyDataManager.F_Get_Player_招式系数(200104);
        大风车 = MyDataManager.F_Get_Player_招式系数(200105);
        撑杆跳 = MyDataManager.F_Get_Player_招式系数(200106);
    }

    /// <summary>
    /// Picks the variant from _重击选项. A value matching none of the three starts no coroutine, so the
    /// state then waits for something else to change it.
    /// </summary>
    public override void OnEnter()
    {
        _Data._释放蓄力状态 = true;
        if (_Data._重击选项 == Enum_化形_重攻击.普通)
        {
            _Data.F_设置攻击(突刺);
            _Data._Mono组件_化形.StartCoroutine(Cor_突刺());
        }
        else if (_Data._重击选项 == Enum_化形_重攻击.撑杆跳)
        {
            _Data.F_设置攻击(撑杆跳);
            // Only the special variants reset _Curr蓄力 to zero; 普通 leaves the charge as it is.
            _Data._Curr蓄力 = 0f;
            _Data._Mono组件_化形.StartCoroutine(Cor_撑杆跳());
        }
        else if (_Data._重击选项 == Enum_化形_重攻击.大风车)
        {
            _Data.F_设置攻击(大风车);
            _Data._Curr蓄力 = 0f;
            _Data._Mono组件_化形.StartCoroutine(Cor_大风车());
        }
    }

    public override void OnExit()
    {
        // Resetting to 普通 means the next entry defaults to 突刺 unless a caller sets another option
        // first.
        _Data._重击选项 = Enum_化形_重攻击.普通;
        _Data._释放蓄力状态 = false;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        // StopAllCoroutines stops every coroutine running on the 化形 component, not only the one
        // this state started.
        _Data._Mono组件_化形.StopAllCoroutines();
        _Data._Rb2D.drag = 5;
    }

    IEnumerator Cor_突刺()
    {
        _Data._Mono组件_化形._Ani.Play("突刺_0");

        // The dash direction is captured before the 0.5 s wind-up. It uses _Dir if non-zero,
        // otherwise a unit vector toward the facing side.
        Vector2 currDir;
        if (_Data._Dir == Vector2.zero)
        {
            currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        }
        else
        {
            currDir = _Data._Dir;
        }
        yield return new WaitForSeconds(0.5f);
        
        _Data._Mono组件_化形._Ani.Play("突刺_1");

        // Drag is zeroed so the 44-speed dash keeps its speed. Over 0.15888 s this covers about 7
        // units when currDir has length 1.
        _Data._Rb2D.drag = 0;
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Data._Rb2D.velocity = currDir * 44;
        yield return new WaitForSeconds(0.15888f);

        // Collision between layers 6 and 3 is ignored only during the dash itself; drag goes back
        // to 5 so the body slows in the recovery.
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Data._Rb2D.drag = 5;
        _Data._Mono组件_化形._Ani.Play("突刺_2");
        yield return new WaitForSeconds(0.3f);

        F_化形_ChangeState(TypeName_化形.正常移动);
    }

    /// <summary>
    /// Three pushes of rising speed, 10, 15 and 20. Facing is re-read from input before the second
    /// and third, so the player can reverse mid-move. The impact effect spawns 2.75 units ahead on
    /// the facing side, and the state ends 0.35 s later.
    /// </summary>
    IEnumerator Cor_撑杆跳()
    {
        _Data._Mono组件_化形._Ani.Play("撑杆跳");

        Vector2 currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        yield return null;
        _Data._Rb2D.velocity = currDir * 10f;
        yield return new WaitForSeconds(0.2f);

        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        yield return null;
        _Data._Rb2D.velocity = currDir * 15f;
        yield return new WaitForSeconds(0.25f);

        _Data._MonoPlayer.F_玩家转向(MyInputManager.Horizontal);
        currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        yield return null;
        _Data._Rb2D.velocity = currDir * 20f;
        yield return new WaitForSeconds(0.17f);

        GameObject.Instantiate(_Data._Mono组件_化形._拍地板特效Prefab, _Data._Mono组件_化形.transform.position + new Vector3((_Data._朝向右边 ? 1 : -1) * 2.75f, 0, 0), Quaternion.identity);

        yield return new WaitForSeconds(0.35f);

        F_化形_ChangeState(TypeName_化形.正常移动);
    }

    IEnumerator Cor_大风车()
    {
        _Data._Mono组件_化形._Ani.Play("大风车");

        Vector2 currDir;
        if (_Data._Dir == Vector2.zero)
        {
            currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        }
        else
        {
            currDir = _Data._Dir;
        }
        // Velocity is reapplied every 0.075 s for 8 steps, about 0.6 s, because drag is left
        // unchanged and would otherwise slow the body between steps.
        for (int i = 0; i < 8; i++)
        {
            _Data._Rb2D.velocity = currDir * 15;
            yield return new WaitForSeconds(0.075f);
        }
        F_化形_ChangeState(TypeName_化形.正常移动);
    }

    public override void OnUpdate()
    {

    }
}
