/*
 * A heavy lunging strike. On entry it faces the horizontal input, stops the body, raises its mass
 * so pushes barely move it, and starts a coroutine that drives it forward. Its timer comes from
 * the animation-time table, with 正常移动 as the next state. OnExit restores mass and drag,
 * unsubscribes the empty hit callback, stops the coroutine if it is still running and clears the
 * charge-release flag.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState_斩棍式 : Player_StateBase
{
    private Coroutine _Cor_动作中向前力;

    public PlayerState_斩棍式()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1016);
    }

    public override void OnEnter()
    {
        _Data._重攻击衔接切手技 = false;
        F_玩家转向(MyInputManager.Horizontal);
        _Ani.Play(AniID._Player_斩棍式);
        _Data._释放蓄力状态 = true;
        _Rb2D.velocity = Vector2.zero;
        _Rb2D.mass = 0x270F;
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力());
        _Timer = _Data._Dict_AniName_time["斩棍式"];
        _NextState = Player_StateName_Type.正常移动;
        _Mono组件._C_攻击判断._击退力度 = 6f;
        F_创建攻击命中回调();
    }
    public override void F_攻击命中回调()
    {

    }
    public override void OnExit()
    {
        _Rb2D.mass = 5;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
        _Data._释放蓄力状态 = false;

        _Rb2D.drag = 5;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// 动作中向前力
    /// </summary>
    /// <returns></returns>
    private IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;
        for (int i = 0; i < 4; i++)
        {
            // Speeds are 14, 12.75, 11.5 and 10.25, each held for 0.075 s, so the lunge lasts 0.3
            // s in total.
            float speed = 14f - i * 1.25f; // 线性衰减（等差数列）
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * speed, 0);
            yield return new WaitForSeconds(0.075f);
        }
        yield return new WaitForSeconds(0.6f);
    }
}
