/*
 * Handles the player's death. If F_可以触发四姐名刀 allows it, the 四姐名刀 effect is marked used and a 名刀司命
 * window opens, closed by a timer after the duration in move 2016's 气力消耗 field. A short knockback
 * coroutine then returns to 正常移动. Otherwise it marks death, stops play and runs a longer
 * coroutine: knockback, freeze, fall, blink, then respawn through GameManager. OnExit stops that
 * coroutine if it is running and restores the body type, sprite colours and cloud.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState_死亡 : Player_StateBase
{
    /// <summary>
    /// Only the 气力消耗 field of this entry is read, and it serves as the 名刀 duration.
    /// </summary>
    private DataInfo_Player招式 四姐名刀 = MyDataManager.F_Get_Player_招式系数(2016);

    private Color _color_影子;
    private Coroutine _Cor_死亡;

    public override void OnEnter()
    {
        if (_Data.F_可以触发四姐名刀())
        {
            _Data._已经触发四姐名刀 = true;
            _Data._名刀司命 = true;
            // The shadow colour is saved before anything fades it, so OnExit can restore it.
            _color_影子 = _Mono组件._SR_影子.color;
            BELTELIO_TimerManager.Instance.AddTimer(_Mono.gameObject,
            四姐名刀._气力消耗,
            () =>
            {
                _Data._名刀司命 = false;
            });
            _Mono.StartCoroutine(Cor_名刀());
        }
        else
        {
            _Data._Is死亡 = true;
            GameManager._CanPlay = false;
            _color_影子 = _Mono组件._SR_影子.color;
            _Cor_死亡 = _Mono.StartCoroutine(Cor_死亡());
        }
    }
    /// <summary>
    /// 【名刀司命】残命续
    /// </summary>
    /// <returns></returns>
    IEnumerator Cor_名刀()
    {
        _Ani.Play(AniID._Player_死亡前跳跃);
        // The knockback is horizontal only, at speed 30, away from the attacker's x; if the two x
        // values match, normalized yields zero and there is no push.
        _Rb2D.velocity = 30 * new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized;
        _Mono.F_玩家转向_强制(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
        _Mono组件._SR_名刀.DOFade(0.8f, 0.25f);
        AudioManager.Instance.F_Play_SFX_玩家_名刀司命();
        yield return new WaitForSeconds(0.45f);
        // Example: with a duration of 3, time1 = 3 − 0.45 − 1 = 1.55 s, so the 1 s fade ends with
        // the window. Durations below 1.55 clamp to 0.1 s.
        float time1 = Mathf.Clamp(四姐名刀._气力消耗 - 0.45f - 1, 0.1f, 四姐名刀._气力消耗);
        // Only _Cor_死亡 is stored and stopped by OnExit, so this coroutine keeps running after the
        // state change and still fades the overlay.
        ChangeState(Player_StateName_Type.正常移动);
        yield return new WaitForSeconds(time1);
        _Mono组件._SR_名刀.DOFade(0f, 1f);
    }
    /// <summary>
    /// 死亡流程
    /// </summary>
    /// <returns></returns>
    IEnumerator Cor_死亡()
    {
        _Ani.Play(AniID._Player_死亡前跳跃);
        _Rb2D.velocity = 30 * new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized;
        _Mono.F_玩家转向_强制(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
        AudioManager.Instance.F_Play_SFX_玩家_死亡();
        yield return new WaitForSeconds(0.5f);
        // 闪烁死亡
        _Rb2D.bodyType = RigidbodyType2D.Static;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play(AniID._Player_倒地);
        yield return new WaitForSeconds(0.75f);
        var w = new WaitForSeconds(0.1f);
        // Five off/on blinks of 0.1 s each take 1 s, and a final hide follows.
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return w;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return w;
        }
        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._SR_影子.SetAlpha(0);
        yield return w;
        // Cleared before respawning, so if the respawn leads to OnExit, it does not try to stop
        // this coroutine.
        _Cor_死亡 = null;
        GameManager.Instance.F_重生();
    }

    public override void OnExit()
    {
        if (_Cor_死亡 != null)
        {
            _Mono.StopCoroutine(_Cor_死亡);
        }
        _Mono组件._打飞机云.SetActive(false);
        _Mono组件._SR_Model.DOKill();
        _Mono组件._SR_影子.DOKill();
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._SR_Model.color = new Color(1, 1, 1, 1);
        _Mono组件._SR_影子.color = _color_影子;
    }

    public override void OnUpdate()
    {

    }
}
