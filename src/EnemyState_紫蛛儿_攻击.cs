/*
 * Extends the inherited spider attack state with four extra moves and a one-time low-health move.
 * Init loads each move's data by ID before handing off to base.Init. Cor_攻击 picks an index, lets
 * the low-health check and then the fixed-move setting override it, runs the matching chain of
 * sub-move coroutines one after another, and finally switches to 站立. Each sub-move first writes
 * damage and knockback into _C_攻击判断, stops the body and re-aims, so those values hold only until
 * the next sub-move starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;


public class EnemyState_紫蛛儿_攻击 : EnemyState_蜘蛛二姐_攻击
{
    /// <summary>
    /// These are filled in Init from IDs 13101 to 13103. 吐毒 and the two 毒液其他参数 fields assigned
    /// beside them are not declared in this class.
    /// </summary>
    protected DataInfo_Enemy招式数值 转身尾击;
    protected DataInfo_Enemy招式数值 埋头倒立毒爆;
    protected DataInfo_Enemy招式数值 致盲;
    // 出招表
    protected List<int> _出招序号表_紫蛛儿 = new List<int>
    {
        101, 102, 103, 104,
    };

    // 转阶段
    bool _转阶段_2 = true;
    /// <summary>
    /// _转阶段_2 starts true and is cleared the first time the check passes, so 105 fires at most once
    /// per state instance. This value is the health fraction below which the check passes.
    /// </summary>
    float _血量百分比_2 = 0.3f;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        转身尾击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13101); 
        埋头倒立毒爆 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13102); 
        致盲 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13103);
        吐毒 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13100);
        毒液其他参数 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13104);
        // 毒液其他参数2 is later read as a min/max pair for the bottle count in Cor_转身尾击_吐丝, not as
        // damage and knockback.
        毒液其他参数2 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13105);

        return base.Init(data);
    }

    protected override IEnumerator Cor_攻击()
    {
        // 出招概率
        if (UnityEngine.Random.value < 0.6f) // 六成概率二姐原有招式
        {
            _攻击序号 = _出招序号表.GetRandom();
        }
        else
        {
            // Indices 101 to 104 map to cases below. 105 is absent from the list, so it is reached
            // only through the low-health check or the fixed-move setting.
            _攻击序号 = _出招序号表_紫蛛儿.GetRandom();
        }


        // 特殊情况
        if (_转阶段_2 && _Data._Curr生命 < _Data._MaxHP * _血量百分比_2) // 生命<30% 释放绝招
        {
            // Example: _MaxHP 1000 gives a threshold of 300. At 299 health with the flag still
            // set, the flag is cleared and 105 replaces the random pick.
            _转阶段_2 = false;
            _攻击序号 = 105;
        }

        // This is checked last, so it overrides both the random pick and 105. If the low-health
        // check passed on the same call, its flag is already cleared and 105 will not come again.
        if (_Mono_蜘蛛二姐._开启固定出招)
        {
            _攻击序号 = _Mono_蜘蛛二姐._固定出招序号;
        }


        // 攻击
        switch (_攻击序号)
        {
            // An index with no case, such as a fixed index of 2, runs nothing and falls straight
            // through to 站立. Each sub-move is started on _Mono组件 and awaited, so sub-moves run
            // strictly in sequence, and some cases add random follow-ups.
            case 1: case 10:
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                yield return _Mono组件.StartCoroutine(Cor_三连击_3());
                if (UnityEngine.Random.value < 0.6f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_前刺_1());
                    yield return _Mono组件.StartCoroutine(Cor_前刺_2());
                }
                break;
            case 11:
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                yield return _Mono组件.StartCoroutine(Cor_大风车());
                break;
            case 12:
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                if (UnityEngine.Random.value < 0.4f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                    yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                    yield return _Mono组件.StartCoroutine(Cor_三连击_3());
                }
                break;
            case 20:
                yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                if (UnityEngine.Random.value < 0.6f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                    yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                }
                yield return _Mono组件.StartCoroutine(Cor_前刺_1());
                yield return _Mono组件.StartCoroutine(Cor_前刺_2());
                break;
            case 21:
                yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                if (UnityEngine.Random.value < 0.4f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_三连击_3());
                }
                else
                {
                    yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                    yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                }
                break;
            case 30:
                yield return _Mono组件.StartCoroutine(Cor_跳砸_1());
                yield return _Mono组件.StartCoroutine(Cor_跳砸_2());
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                if (UnityEngine.Random.value < 0.5f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_三连击_3());
                }
                else
                {
                    yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                    yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                }
                break;
            case 31:
                yield return _Mono组件.StartCoroutine(Cor_跳砸_1());
                yield return _Mono组件.StartCoroutine(Cor_跳砸_2());
                yield return _Mono组件.StartCoroutine(Cor_前刺_1());
                yield return _Mono组件.StartCoroutine(Cor_前刺_2());
                if (UnityEngine.Random.value < 0.5f)
                {
                    yield return _Mono组件.StartCoroutine(Cor_跳砸_1());
                    yield return _Mono组件.StartCoroutine(Cor_跳砸_2());
                }
                break;
            case 40:
                yield return _Mono组件.StartCoroutine(Cor_吐毒_1());
                yield return _Mono组件.StartCoroutine(Cor_吐毒_2());
                break;
            case 41:
                yield return _Mono组件.StartCoroutine(Cor_吐毒_1());
                yield return _Mono组件.StartCoroutine(Cor_吐毒_2());
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());
                yield return _Mono组件.StartCoroutine(Cor_三连击_3());
                yield return _Mono组件.StartCoroutine(Cor_下砸_1());
                yield return _Mono组件.StartCoroutine(Cor_下砸_2());
                break;
            case 50:
                yield return _Mono组件.StartCoroutine(Cor_六连击_1_2());
                yield return _Mono组件.StartCoroutine(Cor_六连击_3_4());
                yield return _Mono组件.StartCoroutine(Cor_六连击_3_4());
                break;
            case 51:
                yield return _Mono组件.StartCoroutine(Cor_六连击_1_2());
                yield return _Mono组件.StartCoroutine(Cor_六连击_3_4());
                yield return _Mono组件.StartCoroutine(Cor_六连击_3_4());
                yield return _Mono组件.StartCoroutine(Cor_大风车());
                break;

            // 紫蜘蛛招式
            case 101:
                yield return _Mono组件.StartCoroutine(Cor_转身尾击());
                // 101 adds a 0.33 s pause after the tail strike, while 102 chains straight into
                // the spit version instead.
                yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
                break;
            case 102:
                yield return _Mono组件.StartCoroutine(Cor_转身尾击());
                yield return _Mono组件.StartCoroutine(Cor_转身尾击_吐丝());
                break;
            case 103:
                yield return _Mono组件.StartCoroutine(Cor_埋头倒立毒爆());
                break;
            case 104:
                yield return _Mono组件.StartCoroutine(Cor_六连击_1_2());
                yield return _Mono组件.StartCoroutine(Cor_六连击_3_4());
                yield return _Mono组件.StartCoroutine(Cor_六连击_3_4());
                yield return _Mono组件.StartCoroutine(Cor_大风车());
                break;

            // 大招
            case 105:
                yield return _Mono组件.StartCoroutine(Cor_致盲());
                break;
        }

        // 待机
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    // 紫蜘蛛招式
    protected IEnumerator Cor_转身尾击() // 攻击序号: 101
    {
        // Windup then lunge: the body stands still for 0.33 s facing the freshly updated _攻击方向,
        // then spends 0.33 s with velocity set to 36 along it. The velocity is not reset before
        // returning.
        _Ani.Play("攻击_转身尾击", 0, 0f);

        // Damage is the owner's _Atk scaled by the move's coefficient, e.g. 100 × 1.5 = 150.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 转身尾击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 转身尾击._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        _Rb2D.velocity = _攻击方向 * 36f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
    }
    protected IEnumerator Cor_转身尾击_吐丝() // 攻击序号: 102
    {
        _Ani.Play("攻击_转身尾击_吐丝", 0, 0f);

        // Reuses 转身尾击's coefficient and knockback rather than separate data.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 转身尾击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 转身尾击._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.05f));

        // Count is 1 plus the ceiling of a random float between the two 13105 values. With 2 and
        // 4, a roll of 2.7 gives 1 + 3 = 4 bottles, spawned 0.08 s apart.
        int num = 1 + Mathf.CeilToInt(UnityEngine.Random.Range(毒液其他参数2._伤害系数, 毒液其他参数2._击退力度));
        for (int i = 0; i < num; i++)
        {
            // Calls the parameterless F_生成一个毒液, a different overload from the Vector2 one defined
            // below.
            F_生成一个毒液();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.22f));
    }
    protected IEnumerator Cor_埋头倒立毒爆() // 攻击序号: 103
    {
        _Ani.Play("攻击_埋头倒立毒爆", 0, 0f);

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 埋头倒立毒爆._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 埋头倒立毒爆._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));


        // 冲刺
        for (int i = 0; i < 4; i++)
        {
            F_更新攻击方向(); // 更新方向
            // Four 0.08 s dash steps, re-aimed at each step, slowing from 24 to 21, 18 and 15.
            _Rb2D.velocity = _攻击方向 * (24 - 3 * i);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        }

        // 冲刺后其他动画
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));

        // 冲刺 -> 生成8个毒瓶
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        // The dust appears 0.88 s after the dash ends, at the owner's current position.
        UnityEngine.Object.Instantiate(_Mono_蜘蛛二姐._GO_落地扬尘_Prefab, _Mono.transform.position, Quaternion.identity);

        for (int i = 0; i < 8; i++)
        {
            // 范围: 玩家中心 + 单位圆 * 5倍半径，根据Y * 0.33压扁
            Vector2 v = UnityEngine.Random.insideUnitCircle * 5f;
            v.y = v.y * 0.33f;
            // _Pos_追击目标位置 is re-read on each pass, so a target that moves during the 0.01 s gaps
            // shifts the centre for later bottles. The offsets fall in an ellipse with radius 5
            // across and 1.65 up and down.
            _目标位置 = _Data._Pos_追击目标位置;

            // 生成
            F_生成一个毒液(_目标位置 + v);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.01f));
        }


        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }
    protected void F_生成一个毒液(Vector2 target_Pos)
    {
        // Each bottle starts at _Tsf_手's position and receives target_Pos and 2 through F_Init.
        UnityEngine.Object.Instantiate(_Mono_蜘蛛二姐._蛇司药毒瓶, _Mono_蜘蛛二姐._Tsf_手.position, Quaternion.identity).F_Init(target_Pos, 2);
    }
    protected IEnumerator Cor_致盲() // 攻击序号: 105
    {
        _Ani.Play("攻击_致盲", 0, 0f);

        // Sets damage, stops and re-aims, then only waits 3.44 s in total while 攻击_致盲 plays. The
        // method itself spawns or enables nothing.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 致盲._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 致盲._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(3));

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.44f));
    }
}
