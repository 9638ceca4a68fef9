/*
 * Runs 广智's attack state. On entry it stops the body and picks one of five scripted combos from
 * the distance and vertical offset to the chase target, each run as a coroutine on the owner's
 * MonoBehaviour. Each combo writes damage and knockback into the shared attack-judgement
 * component, then plays animations, re-aims and sets velocity at timed steps before returning the
 * FSM to 站立. OnExit stops a running combo and undoes the drag and layer-collision changes the
 * dashes make.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;
using static BELTELIO.BELTELIO_MonoSingleton<MyDataManager>;

public class EnemyState_广智_攻击 : EnemyState_Boss
{
    Vector2 _目标位置;
    Vector2 _攻击方向;
    Coroutine _Cor_攻击;
    DataInfo_Enemy招式数值 民工三连;
    DataInfo_Enemy招式数值 投掷回旋镖;
    DataInfo_Enemy招式数值 突刺二连;
    DataInfo_Enemy招式数值 大风车;
    DataInfo_Enemy招式数值 撑杆跳;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // Move stats are loaded once, by IDs 2001 to 2005, before base setup. Each combo
        // multiplies _Atk by its 伤害系数.
        民工三连 = Instance._SOData_Enemy.F_招式数值(2001);
        投掷回旋镖 = Instance._SOData_Enemy.F_招式数值(2002);
        突刺二连 = Instance._SOData_Enemy.F_招式数值(2003);
        大风车 = Instance._SOData_Enemy.F_招式数值(2004);
        撑杆跳 = Instance._SOData_Enemy.F_招式数值(2005);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        F_攻击();
    }

    public override void OnExit()
    {
        // A combo still running when the state is left is stopped here, so its later steps can't
        // move the body or change state afterwards.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        // A dash leaves drag at 0 and layers 6 and 3 not colliding. Restoring both here covers a
        // combo cut off mid-dash.
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
    }

    void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        Vector2 currentPosition = _Mono.transform.position;

        _目标位置 = _Data._Pos_追击目标位置;

        // Within 5 units the pick is 70% 民工三连 and 30% 撑杆四连. Farther out, a vertical gap under 2
        // gives a 66.6% chance of 丢烧火棍; otherwise 突刺二连 and 大风车 split 50/50. Example: at 8 units
        // away with a 1-unit gap, the throw comes 66.6% of the time and each of the other two
        // about 16.7%.
        if (Vector2.Distance(currentPosition, _目标位置) < 5)
        {
            if (Random.value < 0.7f)
            {
                _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_民工三连());
            }
            else
            {
                _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_撑杆四连());
            }
        }
        else
        {
            if (Mathf.Abs(currentPosition.y - _目标位置.y) < 2 && Random.value < 0.666f)
            {
                _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_丢烧火棍());
            }
            else
            {
                if (Random.value < 0.5f)
                {
                    _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_突刺二连());
                }
                else
                {
                    _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_大风车());
                }
            }
        }
    }

    /// <summary>
    /// Re-reads the chase target, stores the unit direction to it and flips the x scale to face it.
    /// A target straight above or below (x of 0) gives -1.
    /// </summary>
    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;

        Vector2 currentPosition = _Mono.transform.position;

        _攻击方向 = (_目标位置 - currentPosition).normalized;

        _Mono.transform.localScale = new Vector3((_攻击方向.x > 0) ? 1 : -1, 1, 1);

    }
    /// <summary>
    /// Three strikes, each re-aiming before a lunge at 25, 30 and 30 along the aim. Yielding on the
    /// nested wait makes every step follow the previous delay, 2.08 s in all before 站立.
    /// </summary>
    IEnumerator Cor_民工三连()
    {

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 民工三连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 民工三连._击退力度;

        _Ani.Play("横扫");

        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        _Rb2D.velocity = _攻击方向 * 25;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.65f));
        _Ani.Play("上挑");

        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        _Rb2D.velocity = _攻击方向 * 30;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Ani.Play("下劈");

        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        _Rb2D.velocity = _攻击方向 * 30;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// One wind-up lunge is followed by three 撑杆跳 hops. Each hop restarts the animation at time 0,
    /// re-aims and gets two 25-speed pushes, and the delays add up to 4.1 s.
    /// </summary>
    IEnumerator Cor_撑杆四连()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 撑杆跳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 撑杆跳._击退力度;

        _Ani.Play("Boss_撑杆跳_起手");
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));


        _Ani.Play("Boss_撑杆跳");
        F_更新攻击方向();


        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _Ani.Play("Boss_撑杆跳", 0, 0f);
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _Ani.Play("Boss_撑杆跳", 0, 0f);
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        // The slam effect appears 4.25 units out on the side the x scale faces after the last
        // re-aim, at scale 1.3.
        UnityEngine.GameObject.Instantiate(_Mono组件._拍地板特效Prefab, _Mono组件.transform.position + new Vector3(((_Mono组件.transform.localScale.x > 0) ? 1 : -1) * 4.25f, 0f, 0f), Quaternion.identity).transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Two dashes, each a held-still wind-up followed by a 50-speed burst with drag 0 and layers 6
    /// and 3 not colliding. Both settings are restored after each burst.
    /// </summary>
    IEnumerator Cor_突刺二连()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 突刺二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 突刺二连._击退力度;

        _Ani.Play("突刺_0");
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
        _Ani.Play("突刺_1");

        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0;
        F_更新攻击方向();

        // With drag 0, 50 units/s over 0.275 s covers about 13.75 units if nothing else acts on
        // the body.
        _Rb2D.velocity = _攻击方向 * 50;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.275f));
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Ani.Play("突刺_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));


        _Rb2D.drag = _Data._StartDrag;
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("突刺_0");
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));
        _Ani.Play("突刺_1");


        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0;
        F_更新攻击方向();


        _Rb2D.velocity = _攻击方向 * 50;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.325f));
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        _Ani.Play("突刺_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Mono.ChangeState(EnemyStateName_Type.站立);


    }

    /// <summary>
    /// Aims once after the 0.6 s wind-up and holds 1.6 s with no velocity applied.
    /// </summary>
    IEnumerator Cor_丢烧火棍()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 投掷回旋镖._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 投掷回旋镖._击退力度;
        _Ani.Play("投掷武器_0");
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
        F_更新攻击方向();
        _Ani.Play("投掷武器_1");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.6f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }


    /// <summary>
    /// Aims before the 0.1 s pause, so the 22.5-speed spin heads where the target was at its start.
    /// Drag and collisions return after 0.54 s.
    /// </summary>
    IEnumerator Cor_大风车()
    {
        _Ani.Play("Boss_大风车");

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 大风车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 大风车._击退力度;

        F_更新攻击方向();
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0;
        _Rb2D.velocity = _攻击方向 * 22.5f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.54f));
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.134f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
