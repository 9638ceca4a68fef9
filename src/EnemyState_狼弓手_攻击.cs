/*
 * Basic archer attack state. On entry it stops movement, plays 攻击, sets a timer to that clip's
 * stored length, and starts a coroutine that fires one or three arrows at the chase target. Each
 * frame the enemy keeps facing the target and returns to standing when the timer runs out. OnExit
 * stops the firing coroutine, so shots not yet fired by then are dropped.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_狼弓手_攻击 : EnemyState_狼弓手
{
    private Coroutine _Cor_攻击控制;
    /// <summary>
    /// The flag lives on this state instance. A triple volley clears it, and the timer added with 6
    /// on the enemy's GameObject sets it back through F_三连CD.
    /// </summary>
    bool _Can三连 = true;
    public override void OnEnter()
    {
        this._Ani.Play("攻击");
        this._Rb2D.velocity = Vector2.zero;
        this._Timer = this._Data._Dict_Anis_name_time["攻击"];

        this._Cor_攻击控制 = this._Mono.StartCoroutine(Cor_攻击控制());
    }

    public override void OnExit()
    {
        if (this._Cor_攻击控制 != null)
        {
            this._Mono.StopCoroutine(this._Cor_攻击控制);
            this._Cor_攻击控制 = null;
        }
    }

    public override void OnUpdate()
    {
        this._Timer -= Time.deltaTime;

        var scalex = Mathf.Abs(this._Mono.transform.localScale.x);
        this._Mono.transform.localScale = new Vector3(this._Data._Pos_追击目标位置.x > this._Mono.transform.position.x
            ? scalex : -scalex, scalex, scalex);

        if (this._Timer <= 0)
        {
            this._Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }

    void F_三连CD()
    {
        _Can三连 = true;
    }

    IEnumerator Cor_攻击控制()
    {
        // With the flag set there is a 50% chance of a triple: delays of 0.6, 0.12 and 0.12 place
        // shots at 0.6, 0.72 and 0.84. Otherwise a single shot fires after 0.7.
        if (_Can三连 && UnityEngine.Random.value < 0.5f)
        {
            _Can三连 = false;

            BELTELIO_TimerManager.Instance.AddTimer(this._Data._Mono组件.gameObject, 6, () => F_三连CD(), 0, BELTELIO_UpdateTimeMode.默认, 1);
            yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
            F_发射弓箭();
            yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.12f));
            F_发射弓箭();
            yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.12f));
            F_发射弓箭();
        }
        else
        {
            yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));
            F_发射弓箭();
        }
    }

    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        var projectile = GameObject.Instantiate(this._Mono组件._弓箭Prefab,
            this._Mono组件._SR_Model.transform.position, Quaternion.identity);
        projectile.F_Init((this._Data._Pos_追击目标位置 - this._Mono组件._SR_Model.transform.position).normalized, this._Mono._Data._Atk);
    }
}
