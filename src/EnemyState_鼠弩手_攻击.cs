/*
 * 鼠弩手 attack state. On entry it halts, plays 攻击 for the clip's stored length, and starts a
 * coroutine that fires three arrows at the chase target. Each frame it faces the target and
 * returns to standing when the timer ends; OnExit stops the coroutine.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_鼠弩手_攻击 : EnemyState_狼弓手
{
    private Coroutine _Cor_攻击控制;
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


    IEnumerator Cor_攻击控制()
    {
        // Shots land at 0.85, 1.05 and 1.25 after entry. Any shot falling after the 攻击 timer
        // expires is cut off by OnExit.
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.85f));
        F_发射弓箭();
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_发射弓箭();
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_发射弓箭();
    }

    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        // Arrows spawn at the enemy's root position, unlike the 狼弓手 attack, which spawns them at
        // _SR_Model's position.
        var projectile = GameObject.Instantiate(this._Mono组件._弓箭Prefab,
            this._Mono.transform.position, Quaternion.identity);
        projectile.F_Init((this._Data._Pos_追击目标位置 - this._Mono.transform.position).normalized, this._Mono._Data._Atk);
    }
}
