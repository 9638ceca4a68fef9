/*
 * Runs a boss attack state as one coroutine. On entry it picks a combo code, either at random from
 * _出招序号表 or the boss's fixed code, and plays a chain of move coroutines one after another before
 * returning to 站立. Each move's first phase sets the animation and the damage and knockback on the
 * shared attack hitbox. It then aims through F_更新攻击方向, and its later phases reuse the stored _攻击方向
 * and drive the Rigidbody2D velocity between delays. OnExit stops every coroutine on the component
 * and restores drag, the spin effect and layer collisions, so leaving mid-combo cuts the chain.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyState_蜘蛛二姐_攻击 : EnemyState_Boss
{
    protected EnemyAI_蜘蛛二姐 _Mono_蜘蛛二姐;
    /// <summary>
    /// Move data loaded once in Init by id. For 毒液其他参数 and 毒液其他参数2, _伤害系数 and _击退力度 serve as the
    /// min and max of random ranges rather than as damage and knockback.
    /// </summary>
    protected DataInfo_Enemy招式数值 毒液其他参数, 毒液其他参数2, 三连击, 前刺, 下砸, 吐毒, 跳砸, 六连击, 大风车;
    protected Vector2 _目标位置;
    protected Vector2 _攻击方向;
    protected float _EnterDrag;
    /// <summary>
    /// Overwritten at the start of every Cor_攻击 run.
    /// </summary>
    protected int _攻击序号 = 10;
    /// <summary>
    /// Codes are grouped by tens digit on the opening move: 1x start with 三连击, 2x with 下砸, 3x with
    /// 跳砸, 4x with 吐毒 and 5x with 六连击. A code with no case in the switch runs no moves and goes
    /// straight to 站立.
    /// </summary>
    protected List<int> _出招序号表 = new()
    {
        10,
        11,
        12,
        20,
        21,
        30,
        31,
        40,
        41,
        50,
        51
    };
    /// <summary>
    /// The cast needs data._Mono to be an EnemyAI_蜘蛛二姐, or it throws InvalidCastException.
    /// </summary>
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_蜘蛛二姐 = (EnemyAI_蜘蛛二姐)data._Mono;
        三连击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13001);
        前刺 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13002);
        下砸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13003);
        吐毒 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13004);
        毒液其他参数 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13008);
        毒液其他参数2 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13009);
        跳砸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13005);
        六连击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13006);
        大风车 = MyDataManager.Instance._SOData_Enemy.F_招式数值(13007);
        return base.Init(data);
    }
    public override void OnEnter()
    {
        // The Rigidbody2D starts at rest, and the current drag is stored for OnExit to restore.
        _Rb2D.velocity = Vector2.zero;

        _EnterDrag = _Rb2D.drag;
        // Clears any chain still running from an earlier entry before the new one starts.
        _Data._Mono组件.StopAllCoroutines();
        _Mono组件.StartCoroutine(Cor_攻击());
    }
    public override void OnExit()
    {
        _Data._Mono组件.StopAllCoroutines();
        // 大风车 switches the spin effect on and never off, so it is hidden here.
        _Mono_蜘蛛二姐._GO_蜘蛛旋转特效.SetActive(false);
        _Rb2D.drag = _EnterDrag;
        // Clears any ignore between layer 6 and layers 3 and 10.
        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }

    public override void OnUpdate()
    {
    }



    protected virtual IEnumerator Cor_攻击()
    {
        // A fixed code, when enabled, replaces the random pick.
        _攻击序号 = _出招序号表.GetRandom();
        if (_Mono_蜘蛛二姐._开启固定出招)
        {
            _攻击序号 = _Mono_蜘蛛二姐._固定出招序号;
            
        }
        switch (_攻击序号)
        {
            case 10:
                // Each move is yielded as a nested coroutine, so it finishes before the next one
                // starts.
                yield return _Mono组件.StartCoroutine(Cor_三连击_1());
                yield return _Mono组件.StartCoroutine(Cor_三连击_2());

                yield return _Mono组件.StartCoroutine(Cor_三连击_3());

                // Random.value lies in [0, 1), so this appends the 前刺 pair on about 60 percent of
                // runs.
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
                // The 1_2 phase lunges twice and each 3_4 phase lunges twice, so this chain gives
                // six lunges in all.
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
        }

        // Reached only when the chain completes, since OnExit stops the coroutine otherwise.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }


    /// <summary>
    /// Reads the chase target, stores the unit direction to it, and faces the model: x above 0
    /// gives scale 1, anything else -1. A target on the boss's own spot yields a zero direction, so
    /// lunges move nothing.
    /// </summary>
    protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 selfPos = _Mono.transform.position;
        _攻击方向 = (_目标位置 - selfPos).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1, 1);
    }
    protected void F_生成一个毒液()
    {
        var v = Object.Instantiate(_Mono_蜘蛛二姐._蛇司药毒瓶, _Mono_蜘蛛二姐._Tsf_手.position, Quaternion.identity);

        // The offset is a random point within radius 4 with y halved, so it falls inside an
        // ellipse 4 wide and 2 tall around the target. For example, (2, 3) becomes (2, 1.5).
        Vector2 r = UnityEngine.Random.insideUnitCircle * 4;
        r.y *= 0.5f;
        // The third argument is a random value between 毒液其他参数's two fields.
        v.F_Init(_目标位置 + r, _Mono._Data._Atk * 吐毒._伤害系数, 吐毒._击退力度,
            UnityEngine.Random.Range(毒液其他参数._伤害系数, 毒液其他参数._击退力度), 2);

    }
    /// <summary>
    /// Aims once before the 0.15 delay and again after it, so the lunge at speed 24 follows where
    /// the target has moved.
    /// </summary>
    protected IEnumerator Cor_三连击_1()
    {
        _Ani.Play("攻击_三连击", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 三连击._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
    }
    /// <summary>
    /// Sets no animation or hitbox values, so it depends on Cor_三连击_1 having run first.
    /// </summary>
    protected IEnumerator Cor_三连击_2()
    {
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }
    protected IEnumerator Cor_三连击_3()
    {
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 36;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
    }
    /// <summary>
    /// The direction is fixed at the start of the 0.4 delay. Cor_前刺_2 lunges along it without
    /// re-aiming, so the target can step aside.
    /// </summary>
    protected IEnumerator Cor_前刺_1()
    {
        _Ani.Play("攻击_前刺", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 前刺._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 前刺._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }
    protected IEnumerator Cor_前刺_2()
    {
        // Speed 36 along the direction stored by Cor_前刺_1.
        _Rb2D.velocity = _攻击方向 * 36;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));
    }
    protected IEnumerator Cor_下砸_1()
    {
        _Ani.Play("攻击_下砸", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 下砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 下砸._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
    }
    /// <summary>
    /// Like Cor_前刺_2, it lunges at 36 along the direction stored by its first phase.
    /// </summary>
    protected IEnumerator Cor_下砸_2()
    {
        _Rb2D.velocity = _攻击方向 * 36;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));
    }
    protected IEnumerator Cor_吐毒_1()
    {
        _Ani.Play("攻击_吐毒", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 吐毒._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 吐毒._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.625f));

    }
    protected IEnumerator Cor_吐毒_2()
    {
        // One bottle plus the ceiling of a random draw between the two fields. With fields 2 and
        // 4, a draw of 2.3 gives 1 + 3 = 4 bottles, each followed by a 0.08 delay.
        int conut = 1 + Mathf.CeilToInt(UnityEngine.Random.Range(毒液其他参数2._伤害系数, 毒液其他参数2._击退力度));
        for (int i = 0; i < conut; i++)
        {
            F_生成一个毒液();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
    }
    protected IEnumerator Cor_跳砸_1()
    {
        _Ani.Play("攻击_跳砸_1", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;

        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        // The int overload excludes the max, so there are 3 to 5 hops. Each hop re-aims and moves
        // at speed 25 for a 0.1 delay.
        int conut = UnityEngine.Random.Range(3, 6);
        for (int i = 0; i < conut; i++)
        {
            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 25;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
    }
    /// <summary>
    /// Velocity is not reset here, so the last hop's motion carries into this phase. The dust
    /// spawns at the boss's position after the 0.35 delay.
    /// </summary>
    protected IEnumerator Cor_跳砸_2()
    {
        _Ani.Play("攻击_跳砸_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        Object.Instantiate(_Mono_蜘蛛二姐._GO_落地扬尘_Prefab, _Mono.transform.position, Quaternion.identity);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.175f));
    }
    protected IEnumerator Cor_六连击_1_2()
    {
        // Only the 六连击 phase 1_2 sets the animation and hitbox, so Cor_六连击_3_4 must follow it.
        _Ani.Play("攻击_六连击", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 六连击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 六连击._击退力度;

        _Rb2D.velocity = Vector2.zero;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
    }
    protected IEnumerator Cor_六连击_3_4()
    {

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.34f));
    }
    protected IEnumerator Cor_大风车()
    {
        _Ani.Play("攻击_大风车", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 大风车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 大风车._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        _Mono_蜘蛛二姐._GO_蜘蛛旋转特效.SetActive(true);

        // The direction is fixed before the loop. Speed steps 24, 22, 20, one 0.1 delay each, then
        // returns to 24 for the final 0.35 delay.
        for (int i = 0; i < 3; i++)
        {
            _Rb2D.velocity = _攻击方向 * (24 - i * 2);

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }

        _Rb2D.velocity = _攻击方向 * 24;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));

    }
}
