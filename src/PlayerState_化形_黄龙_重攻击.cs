/*
 * Runs the 黄龙 重攻击 in one of three variants chosen by _重击选项: a ground dash (普通), a counter stance
 * (识破) or the chained 空中龙车. 空中龙车 is a chain of coroutines that each start the next one. After
 * every dash, F_空中龙车_继续是否升空 looks at the remaining charge and whether 重攻击Down was pressed during
 * the open window. It then either rises for another air dash or lands. F_更新攻击方向 aims each step at
 * the nearest collider on the Enemy layer. OnExit restores layer 3, drag, hittability and the
 * option, and stops every coroutine on the 化形 component.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerState_化形_黄龙_重攻击 : PlayerState_化形_Base
{
    DataInfo_Player招式 识破;
    DataInfo_Player招式 重击单手突刺;
    DataInfo_Player招式 空中龙车_第一段;
    DataInfo_Player招式 空中龙车_第二段;
    DataInfo_Player招式 空中龙车_第三段;
    /// <summary>
    /// False until the first continuation. That continuation uses 空中龙车_第二段 and sets this flag, so
    /// every later one uses 空中龙车_第三段.
    /// </summary>
    bool _是第三段 = false;

    /// <summary>
    /// Limits the 识破 reward to the first qualifying hit in each entry.
    /// </summary>
    bool _成功识破;

    /// <summary>
    /// True only between a dash's charge spend and its decision point. Only then does 重攻击Down latch
    /// a continuation.
    /// </summary>
    bool _空中龙车连段可判定;
    bool _继续空中龙车;

    Vector2 _空中龙车_目标位置;
    Vector2 _空中龙车_攻击方向;
    Vector2 _空中龙车_当前位置;
    /// <summary>
    /// One sixth of the computed dash time. The decision waits three of these, and a rise waits two
    /// more.
    /// </summary>
    float 剩余空中冲刺时间;

    public PlayerState_化形_黄龙_重攻击()
    {
        识破 = MyDataManager.F_Get_Player_招式系数(200305);
        重击单手突刺 = MyDataManager.F_Get_Player_招式系数(200304);

        空中龙车_第一段 = MyDataManager.F_Get_Player_招式系数(200306);
        空中龙车_第二段 = MyDataManager.F_Get_Player_招式系数(200307);
        空中龙车_第三段 = MyDataManager.F_Get_Player_招式系数(200308);
    }

    public override void OnEnter()
    {
        // Callbacks left on the hit detector are cleared before a variant starts.
        _Data._Mono组件_化形._C_攻击判断.F_清空回调();

        _Data._释放蓄力状态 = true;
        _成功识破 = false;
        Debug.LogError($"黄龙_重攻击>>{_Data._重击选项}");

        if (_Data._重击选项 == Enum_化形_重攻击.普通)
        {
            _Data.F_设置攻击(重击单手突刺);
            _Data._Mono组件_化形.StartCoroutine(Cor_普通());
        }
        else if (_Data._重击选项 == Enum_化形_重攻击.识破)
        {
            _Data.F_设置攻击(识破);
            _Data._Mono组件_化形.StartCoroutine(Cor_识破());
        }
        else if (_Data._重击选项 == Enum_化形_重攻击.空中龙车)
        {
            // Chain flags are reset on every entry, so a previous chain's latch or segment count
            // does not carry over.
            _空中龙车连段可判定 = false;
            _继续空中龙车 = false;
            _是第三段 = false;
            _Data.F_设置攻击(空中龙车_第一段);
            _Data._Mono组件_化形.StartCoroutine(Cor_插刀磁暴_空中龙车_四连_1_起手());
        }
        else
        {
            _Data.F_设置攻击(重击单手突刺);
            _Data._Mono组件_化形.StartCoroutine(Cor_普通());
        }
    }

    public override void OnExit()
    {
        // Restores layer 3, since the dashes move the player object to layer 14 and leaving
        // mid-dash would otherwise keep it there.
        _Data._MonoPlayer.gameObject.layer = 3;
        _Data._重击选项 = Enum_化形_重攻击.普通;
        _Data._释放蓄力状态 = false;
        // Stopping all coroutines is what ends a 空中龙车 chain, because each step starts the next as
        // a new coroutine.
        _Data._Mono组件_化形.StopAllCoroutines();
        _Data._Rb2D.drag = 5;
        _Data._不可受击状态 = false;
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        // During 识破, an attack with 僵直 is absorbed and never reaches base.BeAttack. The first such
        // attack plays the effect and adds 识破's 棍势值, and later ones in the same entry are
        // swallowed without reward.
        if (attackInfo.atk_有僵直 && _Data._重击选项 == Enum_化形_重攻击.识破)
        {
            if (!_成功识破)
            {
                _Data._Mono组件Player._PS_黄龙_识破特效.Play();
                _Data._Curr蓄力 += 识破._棍势值;
                _成功识破 = true;
            }
        }
        else
        {
            // 其他情况
            base.BeAttack(attackInfo);
        }
    }

    /* 空中龙车 */
    public override void F_重攻击Down()
    {
        // Presses outside the window are ignored; the latch is consumed at the next decision
        // point.
        if (_空中龙车连段可判定)
        {
            _继续空中龙车 = true;
        }
    }

    /// <summary>
    /// Winds up for 0.75 s, then dashes at speed 60 with zero drag for 0.16666 s, about 10 units
    /// when the direction has length 1. The player object is on layer 14 during the dash. It then
    /// restores drag and layer and ends 0.25 s later.
    /// </summary>
    IEnumerator Cor_普通()
    {
        Debug.LogError("Cor_普通>>Player_地面龙车>>1");
        _Data._Mono组件_化形._Ani.Play("Player_地面龙车", 0, 0);
        yield return new WaitForSeconds(0.75f);
        Debug.LogError("Cor_普通>>Player_地面龙车>>2");
        _Data.F_Move_不播放动画();
        _Data._MonoPlayer.gameObject.layer = 14;
        Vector2 currDir;
        if (_Data._Dir == Vector2.zero)
        {
            currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        }
        else
        {
            currDir = _Data._Dir;
        }
        _Data._Rb2D.drag = 0f;
        _Data._Rb2D.velocity = currDir * 60;
        yield return new WaitForSeconds(0.16666f);
        Debug.LogError("Cor_普通>>Player_地面龙车>>3");
        _Data._Rb2D.drag = 5;
        _Data._MonoPlayer.gameObject.layer = 3;

        yield return new WaitForSeconds(0.25f);
        Debug.LogError("Cor_普通>>Player_地面龙车>>4");
        F_化形_ChangeState(TypeName_化形.正常移动);
    }

    /// <summary>
    /// Direction is captured at entry. The same 12-speed push is applied at 0.2 s and again at 0.45
    /// s, and the state ends at 0.75 s.
    /// </summary>
    IEnumerator Cor_识破()
    {
        _Data._Mono组件_化形._Ani.Play("Player_识破", 0, 0);

        Vector2 currDir;
        if (_Data._Dir == Vector2.zero)
        {
            currDir = new Vector2(_Data._朝向右边 ? 1 : -1, 0);
        }
        else
        {
            currDir = _Data._Dir;
        }
        yield return new WaitForSeconds(0.2f);
        _Data._Rb2D.velocity = currDir * 12f;
        yield return new WaitForSeconds(0.25f);
        _Data._Rb2D.velocity = currDir * 12f;
        yield return new WaitForSeconds(0.3f);
        F_化形_ChangeState(TypeName_化形.正常移动);
    }

    void F_更新攻击方向()
    {
        _空中龙车_当前位置 = _Data._MonoPlayer.transform.position;

        // Searches a 30×12 box centred on the player for Enemy-layer colliders and keeps the one
        // whose transform is closest.
        Collider2D[] hits = Physics2D.OverlapBoxAll(_空中龙车_当前位置, new Vector2(30, 12), 0, LayerMask.GetMask("Enemy"));
        if (hits.Length > 0)
        {
            Collider2D closest = hits[0];
            float minDistance = Vector2.Distance(_空中龙车_当前位置, closest.transform.position);

            for (int i = 1; i < hits.Length; i++)
            {
                float dist = Vector2.Distance(_空中龙车_当前位置, hits[i].transform.position);
                if (dist < minDistance)
                {
                    minDistance = dist;
                    closest = hits[i];
                }
            }
            _空中龙车_目标位置 = closest.transform.position;
        }
        else
        {
            // With no enemy in range, the previous target is kept, so the direction still points
            // at the old point. A zero offset gives a zero direction.
            Debug.LogWarning("范围内无目标");
        }

        _空中龙车_攻击方向 = (_空中龙车_目标位置 - _空中龙车_当前位置).normalized;
        // Facing is forced to the sign of the aim's x component.
        _Data._MonoPlayer.F_玩家转向_强制(_空中龙车_攻击方向.x);
    }

    void F_空中龙车_继续是否升空()
    {
        // The window closes here, so presses after this point do nothing.
        _空中龙车连段可判定 = false;
        Debug.LogError("F_空中龙车_继续是否升空>>" + _继续空中龙车);
        // Continuing needs charge above 0.95 after this dash's spend and a latched press. For
        // example, entering with 3.0 gives 起手 → 2.0, one air dash → 1.0, a second → 0.0, and then
        // a landing.
        if (_Data._Curr蓄力 > 0.95f)
        {
            if (_继续空中龙车)
            {
                _继续空中龙车 = false;
                if (_是第三段)
                {
                    _Data.F_设置攻击(空中龙车_第三段);
                }
                else
                {
                    _是第三段 = true;
                    _Data.F_设置攻击(空中龙车_第二段);
                }

                // The rise inherits the one-sixth time, so the current dash keeps moving for 2
                // more sixths before it slows.
                _Data._Mono组件_化形.StartCoroutine(Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(剩余空中冲刺时间));
                return;
            }
        }


        // Any failed condition lands; this runs right after the three-sixths wait, with drag
        // restored to 5.
        _Data._Mono组件_化形.StartCoroutine(Cor_插刀磁暴_空中龙车_四连_2_冲刺后落地());
    }

    /* 空中龙车 */
    IEnumerator Cor_插刀磁暴_空中龙车_四连_1_起手()
    {
        _Data._Mono组件_化形._Ani.Play("攻击_插刀磁暴_空中龙车_四连_1_起手", 0, 0f);
        _Data._Rb2D.velocity = Vector2.zero;

        // Seeds the target one unit ahead on the facing side, so with no enemy in range the first
        // aim points along facing.
        _空中龙车_目标位置 = _Data._MonoPlayer.transform.position;
        _空中龙车_目标位置.x += (_Data._朝向右边 ? 1 : -1);
        F_更新攻击方向();
        yield return new WaitForSeconds(1.2f);

        _空中龙车连段可判定 = true;

        // One full unit of charge is spent per dash. The dash is aimed 4.5 units past the target
        // along the aim.
        _Data._Curr蓄力 -= 1f;

        _Data._MonoPlayer.gameObject.layer = 14;
        yield return new WaitForSeconds(0.3f);
        F_更新攻击方向();

        _Data._Rb2D.drag = 0;
        float 距离 = Vector2.Distance(_Data._MonoPlayer.transform.position, _空中龙车_目标位置 + _空中龙车_攻击方向 * 4.5f);
        float velocity = 45f;
        _Data._Rb2D.velocity = _空中龙车_攻击方向 * velocity;
        float 总冲刺时间 = 距离 / velocity;
        // Example: a target 9 units away gives a distance of 13.5 and a dash time of 0.3 s. One
        // sixth is 0.05 s, so the decision comes 0.15 s after launch.
        剩余空中冲刺时间 = 总冲刺时间 / 6f;

        yield return new WaitForSeconds(剩余空中冲刺时间 * 3f);
        F_空中龙车_继续是否升空();
    }


    IEnumerator Cor_插刀磁暴_空中龙车_四连_2_冲刺后落地()
    {
        // Drag 5 brakes the ongoing dash into the landing.
        _Data._Rb2D.drag = 5;

        _继续空中龙车 = false;
        _Data._Mono组件_化形._Ani.Play("攻击_插刀磁暴_空中龙车_四连_2_冲刺后落地", 0, 0f);
        yield return new WaitForSeconds(0.33f);
        // The player cannot be hit during landing recovery; OnExit clears that flag.
        _Data._不可受击状态 = true;
        // Re-aims so the player faces the nearest enemy before the last 0.33 s, in which the
        // player object is back on layer 3.
        F_更新攻击方向();
        _Data._MonoPlayer.gameObject.layer = 3;
        yield return new WaitForSeconds(0.33f);
        F_化形_ChangeState(TypeName_化形.正常移动);
    }

    IEnumerator Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(float 冲刺剩余时间)
    {
        // Drag 3 lets the dash decay through the rise instead of stopping dead.
        _Data._Rb2D.drag = 3;
        _Data._Mono组件_化形._Ani.Play("攻击_插刀磁暴_空中龙车_四连_2_冲刺后升空", 0, 0f);
        yield return new WaitForSeconds(冲刺剩余时间 * 2);

        // The player becomes unhittable while rising. The aim is refreshed twice, 0.5 s apart,
        // before the next air dash starts.
        _Data._不可受击状态 = true;
        F_更新攻击方向();
        yield return new WaitForSeconds(0.5f);
        F_更新攻击方向();
        yield return new WaitForSeconds(0.25f);

        _Data._Mono组件_化形.StartCoroutine(Cor_插刀磁暴_空中龙车_四连_3_空中冲刺());
    }

    IEnumerator Cor_插刀磁暴_空中龙车_四连_3_空中冲刺()
    {
        _Data._Mono组件_化形._Ani.Play("攻击_插刀磁暴_空中龙车_四连_3_空中冲刺", 0, 0f);

        // The player is halted in place for a 0.4 s wind-up before the charge is spent and the
        // window reopens.
        _Data._Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return new WaitForSeconds(0.4f);
        _Data._Curr蓄力 -= 1f;
        _空中龙车连段可判定 = true;

        // The player becomes hittable again as the air dash starts.
        _Data._不可受击状态 = false;
        _Data._Rb2D.drag = 0;
        yield return new WaitForSeconds(0.1f);
        F_更新攻击方向();
        // This dash aims 3.5 units past the target, shorter than the opening dash's 4.5. It then
        // reaches the same decision, so the chain repeats while both conditions hold.
        float 距离 = Vector2.Distance(_Data._MonoPlayer.transform.position, _空中龙车_目标位置 + _空中龙车_攻击方向 * 3.5f);
        float velocity = 45f;
        _Data._Rb2D.drag = 0;
        _Data._Rb2D.velocity = _空中龙车_攻击方向 * velocity;
        float 总冲刺时间 = 距离 / velocity;
        剩余空中冲刺时间 = 总冲刺时间 / 6f;

        yield return new WaitForSeconds(剩余空中冲刺时间 * 3f);
        F_空中龙车_继续是否升空();
    }
}
