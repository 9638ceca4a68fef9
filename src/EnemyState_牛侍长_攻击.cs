/*
 * Attack state that runs one combo per entry: Cor_攻击 draws a combo number from _出招序号表 or takes the
 * fixed one from EnemyAI_牛侍长, chains move coroutines in order, then changes to 站立. Each move
 * re-aims, plays its clip, waits a windup, sets a lunge velocity and waits again. _Cor_攻击 lets
 * OnEnter and OnExit stop the running combo, and OnExit restores drag and layer collision.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class EnemyState_牛侍长_攻击 : EnemyState_狼剑客
{
    EnemyAI_牛侍长 _Mono_牛侍长;
    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;

    int _攻击序号;
    List<int> _出招序号表;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The as-cast leaves the field null when data._Mono is not an EnemyAI_牛侍长, and Cor_攻击
        // reads it on every entry, so this state belongs only on that class.
        _Mono_牛侍长 = data._Mono as EnemyAI_牛侍长;
        return base.Init(data);
    }
    public EnemyState_牛侍长_攻击()
    {
        // Replaced at the start of every Cor_攻击 before it is read.
        _攻击序号 = 10;
        // Combo numbers matching the switch cases in Cor_攻击.
        _出招序号表 = new List<int> {1, 2, 3, 4, 5, 6 };
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;

        //重置Cor
        if (_Cor_攻击 != null)
        {
            // Only stops the old coroutine; its handle is replaced by the new one below.
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        //开始攻击
        _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击());
    }
    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        _Rb2D.drag = _Data._StartDrag;

        //启用碰撞
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 自己位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 自己位置).normalized;

        //更改朝向
        float _缩放的大小 = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 * _缩放的大小 : -1 * _缩放的大小, 1 * _缩放的大小, 1 * _缩放的大小);
    }

    public override void OnUpdate()
    {

    }
    #region 攻击状态方法
    IEnumerator Cor_攻击()
    {
        //攻击序号概率控制
        _攻击序号 = _出招序号表.GetRandom();

        // The fixed number wins when enabled; one outside 1 to 6 falls to default and goes
        // straight to 站立.
        if(_Mono_牛侍长._开启固定出招)
        {
            _攻击序号 = _Mono_牛侍长._固定出招序号;
        }

        switch (_攻击序号)
        {
            case 1://右砍+左砍 
                // Yielding an IEnumerator in a Unity coroutine runs it to completion first, so
                // moves play strictly in order; case 1 takes about 0.5 + 0.66 = 1.16 s.
                yield return Cor_右砍();
                yield return Cor_左砍();
                break;
            // Cases 2 and 5 run the same moves, 肘 then 转身劈, about 0.5 + 0.83 = 1.33 s.
            case 2:
                yield return Cor_肘();
                yield return Cor_转身劈();
                break;
            case 3:
                yield return Cor_抓();
                yield return Cor_肘();
                yield return Cor_转身劈();
                break;
            // Longest chain: 抓 0.5, 右砍 0.5, 左砍 0.66 and 刺 0.42, about 2.08 s.
            case 4:
                yield return Cor_抓();
                yield return Cor_右砍();
                yield return Cor_左砍();
                yield return Cor_刺();
                break;
            case 5:
                yield return Cor_肘();
                yield return Cor_转身劈();
                break;
            case 6:
                yield return Cor_肘();
                yield return Cor_刺();
                break;

            default:

                break;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Velocity is not zeroed at the end of a move, so the lunge stays set through the next move's
    /// windup until that move sets its own.
    /// </summary>
    IEnumerator Cor_右砍()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_右砍");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        _Rb2D.velocity = _攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }
    IEnumerator Cor_左砍()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_左砍");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.28f));

        _Rb2D.velocity = _攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.38f));
    }
    IEnumerator Cor_抓()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_抓");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }

    IEnumerator Cor_刺()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_刺");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.27f));
    }
    IEnumerator Cor_肘()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_肘");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        _Rb2D.velocity = _攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }

    IEnumerator Cor_转身劈()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_转身劈");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.41f));

        _Rb2D.velocity = _攻击方向 * 16;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.42f));
    }
    #endregion
}
