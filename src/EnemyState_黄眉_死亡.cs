/*
 * Death state for 黄眉. It marks the boss dead, releases any freeze, then follows one of two paths.
 * With _死亡转阶段 set, it plays a transition sequence that destroys the object itself. Otherwise it
 * records the defeat, optionally after a victory screen and a death dialogue, and starts Cor_死亡.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// 黄眉_死亡
/// </summary>
public class EnemyState_黄眉_死亡 : EnemyState_Boss_死亡
{

    private EnemyAI_黄眉 _Mono_黄眉;


    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        this._Mono_黄眉 = (EnemyAI_黄眉)data._Mono;
        return base.Init(data);
    }


    public override void OnEnter()
    {
        this._Data._Is死亡 = true;
        this._Mono_黄眉._金身 = false;



        if (this._Data._Mono._Is被定)
        {
            this._Data._Mono.F_定身结束();
        }



        // This path records no defeat and never starts Cor_死亡; Cor_黄眉1_死亡 removes the object
        // instead.
        if (this._Mono_黄眉._死亡转阶段)
        {
            this._Mono_Boss.F_Action_Boss死亡();
            this._Mono.StartCoroutine(this.Cor_黄眉1_死亡());
            return;
        }
        else
        {
            if (this._Mono_Boss._开启Boss死亡UI)
            {
                UIManager.Instance.F_显示得胜(this._Mono组件._EnemyID, delegate
                {

                    // The death dialogue plays only if it has not been seen before. Either way,
                    // the defeat is recorded before F_Action_Boss死亡 runs.
                    if (MyDataManager.Instance.F_判断对话((int)this._Mono_Boss._对话类型_死亡) == false)
                    {
                        UIManager.Instance.F_触发对话(this._Mono_Boss._对话类型_死亡, delegate
                        {
                            MyDataManager.Instance.F_击败Boss((int)this._Mono组件._EnemyID);
                            this._Mono_Boss.F_Action_Boss死亡();
                        });
                    }
                    else
                    {
                        MyDataManager.Instance.F_击败Boss((int)this._Mono组件._EnemyID);
                        this._Mono_Boss.F_Action_Boss死亡();
                    }

                });
            }
            else
            {
                MyDataManager.Instance.F_击败Boss((int)this._Mono组件._EnemyID);
                this._Mono_Boss.F_Action_Boss死亡();
            }
        }
        // This starts at once, while the victory UI callbacks may still be pending.
        this._Mono.StartCoroutine(this.Cor_死亡());
    }


    protected virtual IEnumerator Cor_黄眉1_死亡()
    {
        // Turning off the collider stops further hits during the sequence.
        this._Mono组件._Co2D_自身碰撞器.enabled = false;
        this._Mono_Boss.F_删除血条();

        this._Ani.Play("转阶段1");

        this._Rb2D.velocity = Vector2.zero;

        this._Mono组件._SR_影子.DOFade(0f, 2f);

        // The boss turns to face the x position of the last hit.
        this._Mono.transform.localScale = new Vector3((this._Mono._BeAttack_Pos.x > this._Mono.transform.position.x) ? 1 : -1, 1f, 1f);

        yield return new WaitForSeconds(0.4f);

        this._Mono_黄眉._PS_消散粒子.Play();

        yield return new WaitForSeconds(1f);

        this._Mono_Boss.F_Action_Boss死亡_消失后();


        yield return new WaitForSeconds(2.5f);
        // The object is destroyed about 3.9 seconds after the sequence starts (0.4 + 1 + 2.5).
        Object.Destroy(this._Mono.gameObject);
    }



    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }
}
