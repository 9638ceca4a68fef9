/*
 * Attack state for 骨灵精. It stops movement, plays 攻击 for its stored length and keeps facing the
 * target, and after a 0.4 delay spawns a single _投射物Prefab projectile. When the timer runs out it
 * returns to standing, and OnExit cancels a shot that has not fired yet.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class EnemyState_骨灵精_攻击 : EnemyState_狼弓手
{
    private Coroutine _Cor_攻击控制;
    private EnemyAI_骨灵精 _Mono_骨灵精;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The direct cast throws if the owner is not an EnemyAI_骨灵精, so a mismatch fails here in
        // Init rather than on the first shot.
        this._Mono_骨灵精 = (EnemyAI_骨灵精)data._Mono;
        return base.Init(data);
    }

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
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        F_发射弓箭();
    }

    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        var projectile = GameObject.Instantiate(this._Mono_骨灵精._投射物Prefab,
            this._Mono.transform.position, Quaternion.identity);
        // The projectile is given the target position itself, not the normalized direction that
        // the arrow-firing states pass.
        projectile.F_Init(this._Data._Pos_追击目标位置, this._Mono._Data._Atk);
    }
}
