/*
 * Runs the 蜢虫精's attack as a chain of timed coroutines driven from OnEnter. Cor_攻击 picks a combo,
 * runs each step through the component MonoBehaviour and waits for it, then returns the enemy to
 * 站立. Each step re-aims at the pursuit target, flips the sprite and sets the Rigidbody2D velocity.
 * Both the chain coroutine and the current step are kept in fields so OnExit can stop them when
 * the state is interrupted.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using BELTELIO;

/// <summary>
/// Attack state for the 蜢虫精: a combo chain, sometimes ending in a backstep that throws a blade.
/// </summary>
public class EnemyState_蜢虫精_攻击 : EnemyState_狼剑客
{
    /// <summary>
    /// The subtype view of the AI, needed to read and clear the cocoon-break flag; Init's cast
    /// throws if the AI is another type.
    /// </summary>
    EnemyAI_蜢虫精 _Mono蜢虫精;
    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;
    /// <summary>
    /// Holds whichever step is running, since stopping _Cor_攻击 alone leaves a step that has already
    /// been started still running.
    /// </summary>
    Coroutine _Cor_子攻击;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono蜢虫精 = (EnemyAI_蜢虫精)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        if (_Cor_攻击 != null)
        {
            // Stopping a leftover chain first keeps two chains from driving the same body at once.
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        // Hit damage is set on each entry from the AI's current attack value.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        Vector2 pos = _Mono.transform.position;

        _Cor_攻击 = _Mono组件.StartCoroutine(Cor_攻击());
    }

    IEnumerator Cor_攻击()
    {
        // The flag is cleared at once so the cocoon-break opening plays only once per break.
        if (_Mono蜢虫精._下次攻击_破茧攻击)
        {
            _Mono蜢虫精._下次攻击_破茧攻击 = false;
            yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_破茧二连_0());
            yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_破茧二连_1());
            yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_破茧二连_2());

            // Each chain may end with a blade throw: 50% after either two-hit chain, 70% after the
            // thrust and slam.
            if (Random.value < 0.5f)
            {
                yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_手里剑());
            }
        }
        else
        {
            // Overall a normal attack throws the blade 0.5×0.5 + 0.5×0.7 = 60% of the time.
            float random = Random.value;
            if (random < 0.5f)
            {
                yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_二连_1());
                yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_二连_2());

                if (Random.value < 0.5f)
                {
                    yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_手里剑());
                }
            }
            else
            {
                yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_突刺());
                yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_跳砸());

                if (Random.value < 0.7f)
                {
                    yield return _Cor_子攻击 = _Data._Mono组件.StartCoroutine(Cor_手里剑());
                }
            }
        }

        // Reached only when every awaited step has finished; OnExit's cleanup runs as part of this
        // change.
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        if (_Cor_子攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_子攻击);
            _Cor_子攻击 = null;
        }
        // Drag and layer 6/3 collision are put back whether the chain finished or was cut short.
        _Rb2D.drag = _Data._StartDrag;

        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 pos = _Mono.transform.position;
        // If the target sits exactly on the enemy, normalized gives the zero vector and the lunges
        // below then do not move it.
        _攻击方向 = (_目标位置 - pos).normalized;
        float s = Mathf.Abs(_Mono.transform.localScale.x);
        // Scale becomes uniform at |x|; a direction with x exactly 0 faces left.
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? s : -s, s, s);
    }

    public override void OnUpdate()
    {

    }

    IEnumerator Cor_二连_1()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_二连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        // This step ends without waiting, so the speed-16 lunge carries through the 0.34 s wait
        // that opens the next step.
        _Rb2D.velocity = _攻击方向 * 16;
    }

    IEnumerator Cor_二连_2()
    {
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.34f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.29f));
    }

    IEnumerator Cor_破茧二连_0()
    {
        _Ani.Play("攻击_破茧二连");
        // No re-aiming here; the cocoon-break opening holds its facing for 0.58 s before the
        // lunges.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));
    }

    IEnumerator Cor_破茧二连_1()
    {
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 8;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 16;
    }

    IEnumerator Cor_破茧二连_2()
    {
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.34f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.29f));
    }

    IEnumerator Cor_突刺()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_突刺");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        F_更新攻击方向();
        // The thrust's speed is not cleared, so it carries into the slam's 0.12 s windup until the
        // slam re-aims.
        _Rb2D.velocity = _攻击方向 * 30;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }

    IEnumerator Cor_跳砸()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_跳砸");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.12f));

        F_更新攻击方向();
        // The slam leap lasts 0.16 s at speed 30, covering about 4.8 units before the stop.
        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.16f));

        // The slam stops dead before its 0.3 s recovery.
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
    }

    IEnumerator Cor_手里剑()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_手里剑");
        // The velocity is set again after 0.1 s, so anything that changed the velocity meanwhile
        // is overridden and the backstep keeps its full 30.
        _Rb2D.velocity = -_攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = -_攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        // The blade aims at the live target position, not the stored _目标位置.
        F_发射弓箭();
        // The backstep still uses the direction from the start of the throw, now slowed to 9 for
        // the last 0.2 s.
        _Rb2D.velocity = -_攻击方向 * 9;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
    }

    private void F_发射弓箭()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_弓狼射箭();

        // The projectile starts at the enemy's position and is given the direction and the AI's
        // attack value.
        GameObject.Instantiate(_Mono组件._弓箭Prefab, _Mono.transform.position, Quaternion.identity).
            F_Init((Vector2)(_Data._Pos_追击目标位置 - _Mono.transform.position).normalized, _Mono._Data._Atk);
    }
}
