/*
 * Releases a charged attack whose form depends on _Data._释放豆子. Values 1, 2 and 3 each pick their
 * own coefficient, clip and lunge coroutine; 4 uses a dedicated clip if the animator has one, and
 * any other value falls back to entry 1005 with the first clip. OnEnter picks the branch, then
 * sets damage, 气力 cost, stagger and the strong-break flag through the overridden F_创建攻击命中回调. A
 * coroutine on _Mono drives the forward motion over time. OnExit stops it, detaches the hit
 * handler, clears _释放蓄力状态 and hides the charge effect, and hits shake the camera according to the
 * 豆子 count.
 */
using System.Collections;
using BELTELIO;
using UnityEngine;

public class PlayerState_释放蓄力 : Player_StateBase
{
    /// <summary>
    /// Handle of the running lunge coroutine, kept so that a new entry or OnExit can stop it.
    /// </summary>
    Coroutine _Cor_动作中向前力;

    DataInfo_Player招式 _Data_Player招式_系数_0;
    DataInfo_Player招式 _Data_Player招式_系数_1;
    DataInfo_Player招式 _Data_Player招式_系数_2;
    DataInfo_Player招式 _Data_Player招式_系数_3;
    DataInfo_Player招式 _Data_Player招式_系数_4;

    bool _是强破坏力;

    public PlayerState_释放蓄力()
    {
        _Data_Player招式_系数_0 = MyDataManager.F_Get_Player_招式系数(1005);
        _Data_Player招式_系数_1 = MyDataManager.F_Get_Player_招式系数(1006);
        _Data_Player招式_系数_2 = MyDataManager.F_Get_Player_招式系数(1007);
        _Data_Player招式_系数_3 = MyDataManager.F_Get_Player_招式系数(1008);
        _Data_Player招式_系数_4 = MyDataManager.F_Get_Player_招式系数(1024);
    }

    public override void OnEnter()
    {
        // A lunge still running from an earlier entry is stopped first, so two coroutines don't
        // write the velocity at once.
        if (_Cor_动作中向前力 != null)
            _Mono.StopCoroutine(_Cor_动作中向前力);
        AudioManager._I.F_Play_SFX_玩家_蓄力时();
        _NextState = Player_StateName_Type.正常移动;
        _Data._释放蓄力状态 = true;
        _Mono组件._C_攻击判断._击退力度 = 15f;

        _是强破坏力 = false;
        if (_Data._释放豆子 == 1)
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_1;
            _Ani.Play(AniID._Player_蓄力攻击0);
            _Timer = _Data._Dict_AniName_time["蓄力攻击0"];
            _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力_0());
        }
        else if (_Data._释放豆子 == 2)
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_2;
            _Ani.Play(AniID._Player_蓄力攻击1);
            _Timer = _Data._Dict_AniName_time["蓄力攻击1"];
            _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力_1());
        }
        else if (_Data._释放豆子 == 3)
        {
            F_释放3豆();
        }
        else if (_Data._释放豆子 == 4)
        {
            F_释放4豆();
        }
        else
        {
            _Data_Player_招式系数 = _Data_Player招式_系数_0;
            _Ani.Play(AniID._Player_蓄力攻击0);
            _Timer = _Data._Dict_AniName_time["蓄力攻击0"];
            _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力_0());
        }

        // Called after the branch so that the strong-break flag set by F_释放3豆 or F_释放4豆 is the one
        // passed on.
        F_创建攻击命中回调(_是强破坏力);
    }

    private void F_释放3豆()
    {
        _Data_Player_招式系数 = _Data_Player招式_系数_3;
        _Ani.Play(AniID._Player_蓄力攻击2);
        _Timer = _Data._Dict_AniName_time["蓄力攻击2"];
        _是强破坏力 = true;
        _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力_2());
    }

    private void F_释放4豆()
    {
        // If layer 0 has no 4豆 clip, four 豆子 release as the three-豆子 attack.
        if (_Ani.HasState(0, AniID._Player_蓄力攻击4豆))
        {
            // The attack starts at a fifth of entry 1024's values, and Cor_动作中向前力_4豆 raises the
            // damage to full after 0.8 + 6 × 0.08 = 1.28 s. _Timer is fixed at 0.8 + 1.45 = 2.25 s
            // instead of being read from the clip table.
            _Data_Player_招式系数 = _Data_Player招式_系数_4 * 0.2f;
            _Ani.Play(AniID._Player_蓄力攻击4豆);
            _Timer = 0.8f + 1.45f;
            _是强破坏力 = true;
            _Cor_动作中向前力 = _Mono.StartCoroutine(Cor_动作中向前力_4豆());
        }
        else
            F_释放3豆();
    }

    public override void F_创建攻击命中回调(DataInfo_Player招式 Data_Player招式_系数, bool 是强破坏力 = false)
    {
        // Example: _攻击力 100, 伤害系数 1.5 and a buff of 0.2 give 100 × 1.5 × 1.2 = 180, plus a flat
        // bonus when _是影身蓄力 is set.
        float 蓄力攻击额外数值 = 1f + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._蓄力听风_伤害额外倍率);
        if (_Data._是影身蓄力)
            _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * Data_Player招式_系数._伤害系数 * 蓄力攻击额外数值 + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._本命荒_残影蓄力_额外伤害值);
        else
            _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * Data_Player招式_系数._伤害系数 * 蓄力攻击额外数值;

        _Data._Curr气力 -= Data_Player招式_系数._气力消耗;
        // The handler is subscribed here and removed in OnExit, so the camera shake only follows
        // hits made in this state.
        _Mono组件._C_攻击判断._攻击命中回调 += F_攻击命中回调;
        _Mono组件._C_攻击判断._僵直伤害 = Data_Player招式_系数._僵直伤害;
        _Mono组件._C_攻击判断._是强破坏力 = 是强破坏力;
    }

    public override void F_攻击命中回调()
    {
        // Strength, duration and count rise for 豆子 1 to 3; 0, 4 and any other value use the
        // mildest 0.6 setting.
        if (_Data._释放豆子 == 1)
        {
            CameraController._I.F_屏幕震动(0.7f, 0.08f, 13);
        }
        else if (_Data._释放豆子 == 2)
        {
            CameraController._I.F_屏幕震动(0.8f, 0.1f, 14);
        }
        else if (_Data._释放豆子 == 3)
        {
            CameraController._I.F_屏幕震动(0.9f, 0.12f, 15);
        }
        else
        {
            CameraController._I.F_屏幕震动(0.6f, 0.06f, 12);
        }
    }

    public override void OnExit()
    {
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
        _Data._释放蓄力状态 = false;
        _Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        // The handle is cleared after stopping, so a later OnEnter finds no coroutine to stop.
        if (_Cor_动作中向前力 != null)
        {
            _Mono.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    IEnumerator Cor_动作中向前力()
    {
        _Rb2D.velocity = Vector2.zero;
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12, 0f);
        yield return new WaitForSeconds(0.4f);
        this.F_玩家转向(MyInputManager.Horizontal);
        yield return null;
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 8, 0f);
        yield return new WaitForSeconds(0.35f);
        yield return null;
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 16, 0f);
    }

    IEnumerator Cor_动作中向前力_0()
    {
        _Rb2D.velocity = Vector2.zero;
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12, 0f);
        yield return new WaitForSeconds(0.5f);
        _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * 12, 0f);
        yield return new WaitForSeconds(0.3f);
    }

    IEnumerator Cor_动作中向前力_1()
    {
        _Rb2D.velocity = Vector2.zero;
        for (int i = 0; i < 6; i++)
        {
            // Speed steps down from 14 to 9 in six steps of 0.075 s each, then the coroutine idles
            // for 0.55 s.
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * (14 - i * 1f), 0f);
            yield return new WaitForSeconds(0.075f);
        }
        yield return new WaitForSeconds(0.55f);
    }

    IEnumerator Cor_动作中向前力_2()
    {
        _Rb2D.velocity = Vector2.zero;
        for (int i = 0; i < 8; i++)
        {
            // Eight steps from 18 down to 18 − 7 × 1.35 = 8.55, each held for 0.08 s.
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * (18 - i * 1.35f), 0f);
            yield return new WaitForSeconds(0.08f);
        }
        yield return new WaitForSeconds(0.46f);
    }

    IEnumerator Cor_动作中向前力_4豆()
    {
        // The first hit is a weak one at a fifth of the damage, without the buff multiplier. After
        // the 0.8 s wind-up and the lunge, the full buffed damage replaces it.
        _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * _Data_Player招式_系数_4._伤害系数 * 0.2f;
        yield return new WaitForSeconds(0.8f);
        _Rb2D.velocity = Vector2.zero;
        for (int i = 0; i < 6; i++)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * (18 - i * 1.35f), 0f);
            yield return new WaitForSeconds(0.08f);
        }
        float 蓄力攻击额外数值 = 1f + MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._蓄力听风_伤害额外倍率);
        _Mono组件._C_攻击判断._伤害 = _Data._攻击力 * _Data_Player招式_系数_4._伤害系数 * 蓄力攻击额外数值
            + (_Data._是影身蓄力 ? MyDataManager._I.F_Get_PlayerLevel_BuffVal((int)Player_Buff_Level_ID._本命荒_残影蓄力_额外伤害值) : 0f);
        yield return new WaitForSeconds(0.97f);
    }
}
