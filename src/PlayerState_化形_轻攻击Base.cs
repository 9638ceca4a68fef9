/*
 * Shared engine for three-hit light-attack combos. _PlayAtk cycles _轻攻击序号 1→2→3→1 and starts the
 * matching subclass coroutine, which calls F_攻击前配置 to set _Timer to that hit's length. OnUpdate
 * counts _Timer down; at zero it either plays the next hit, if 轻攻击 was queued, or changes to the
 * queued _NextState. Input handlers only queue a follow-up and may trim the current hit's recovery
 * once.
 */
using System.Collections;
using UnityEngine;

public abstract class PlayerState_化形_轻攻击Base : PlayerState_化形_Base
{
    protected DataInfo_Player招式 攻击_1;
    protected DataInfo_Player招式 攻击_2;
    protected DataInfo_Player招式 攻击_3;

    /// <summary>
    /// The state taken when _Timer expires. F_攻击前配置 resets it to 正常移动 at the start of each hit.
    /// </summary>
    protected TypeName_化形 _NextState;

    protected Coroutine _Cor_轻攻击;
    /// <summary>
    /// How much an early follow-up press subtracts from _Timer. This is set per hit by F_攻击前配置, and
    /// 0.1 s applies until that call.
    /// </summary>
    protected float _该段后摇可缩短时间;
    protected bool _已经缩短过后摇;


    public override void OnEnter()
    {
        _Data._Mono组件_化形._C_攻击判断._攻击命中回调 += F_攻击命中回调;

        _NextState = TypeName_化形.正常移动;
        // 5 s is only a holding value until the hit coroutine calls F_攻击前配置 and sets the real
        // duration.
        _Timer = 5f;
        _已经缩短过后摇 = false;
        _该段后摇可缩短时间 = 0.1f;
        _PlayAtk();
        Debug.LogError("OnEnter>>" + _NextState);
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            // The timer is re-armed before _PlayAtk so the next hit again has the holding value
            // until its own configuration runs.
            _Timer = 5f;
            if (_NextState == TypeName_化形.轻攻击)
            {
                _PlayAtk();
            }
            else
            {
                F_化形_ChangeState(_NextState);
            }
        }
    }

    public override void OnExit()
    {
        // Removes the hit callback added in OnEnter, along with any other callbacks registered on
        // that component.
        _Data._Mono组件_化形._C_攻击判断.F_清空回调();

        if (_Cor_轻攻击 != null)
        {
            _Data._Mono组件_化形.StopCoroutine(_Cor_轻攻击);
            _Cor_轻攻击 = null;
        }
    }

    public override void F_轻攻击()
    {
        // A follow-up is queued once per hit. The first qualifying press also trims _Timer once;
        // for example, a 广智 first hit drops from 0.63 to 0.51 s.
        if (_Data._轻攻击序号 <= 3 && _NextState != TypeName_化形.轻攻击)
        {
            if (!_已经缩短过后摇)
            {
                _已经缩短过后摇 = true;
                _Timer -= _该段后摇可缩短时间;
            }
            _NextState = TypeName_化形.轻攻击;
        }
    }

    protected abstract IEnumerator Cor_攻击_1();

    protected abstract IEnumerator Cor_攻击_2();

    protected abstract IEnumerator Cor_攻击_3();

    protected void F_攻击前配置(DataInfo_Player招式 player招式,
                                                string aniName,
                                                float timer_攻击时长,
                                                float timer_连段判断额外时长,
                                                float timer_可缩短后摇)
    {
        // Clearing the queue here means a press only counts if it arrives after the hit's
        // configuration has run.
        _NextState = TypeName_化形.正常移动;
        _已经缩短过后摇 = false;

        _Data.F_设置攻击(player招式);
        _Data._Mono组件_化形._Ani.Play(aniName);
        _Timer = timer_攻击时长;
        // The combo check window outlasts the attack by timer_连段判断额外时长.
        _Data._State_攻击连段_判定Timer = timer_攻击时长 + timer_连段判断额外时长;
        _该段后摇可缩短时间 = timer_可缩短后摇;
    }

    protected void _PlayAtk()
    {
        if (_Data._轻攻击序号 == 1)
        {
            _Data._轻攻击序号 = 2;
            _Cor_轻攻击 = _Data._Mono组件_化形.StartCoroutine(Cor_攻击_1());
        }
        else if (_Data._轻攻击序号 == 2)
        {
            _Data._轻攻击序号 = 3;
            _Cor_轻攻击 = _Data._Mono组件_化形.StartCoroutine(Cor_攻击_2());
        }
        else
        {
            _Data._轻攻击序号 = 1;
            _Cor_轻攻击 = _Data._Mono组件_化形.StartCoroutine(Cor_攻击_3());
        }
    }

    protected virtual void F_攻击命中回调()
    {
        // Each hit that lands adds the current 招式's 棍势值 to the charge.
        _Data._Curr蓄力 += _Data._Data_Player_招式系数._棍势值;
    }

    public override void F_翻滚()
    {
        // A roll is only queued; it takes effect when the current hit's timer runs out.
        _NextState = TypeName_化形.闪避;
    }
}
