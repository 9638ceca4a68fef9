/*
 * Attack state for 豺天兵. On entry it picks one of three patterns at random and plays it in a
 * coroutine: a three-shot burst, a five-arrow fan, or a nine-projectile rain around the target. It
 * has no timer; each pattern switches back to standing itself, and OnExit stops the coroutine if
 * the state is left early. Arrows use the owner's _弓箭Prefab and the rain uses its _投射物Prefab.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_豺天兵_攻击 : EnemyState_狼弓手
{
    private Coroutine _Cor_攻击控制;
    private EnemyAI_豺天兵 _Mono_天将;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The as-cast gives null when the owner is not an EnemyAI_豺天兵. All three fire methods
        // reach their prefabs through this reference.
        this._Mono_天将 = data._Mono as EnemyAI_豺天兵;
        return base.Init(data);
    }
    public override void OnEnter()
    {
        this._Rb2D.velocity = Vector2.zero;

        // Random.value lies in [0,1]: below 0.4 plays the burst (40%), 0.4 up to 0.7 the fan
        // (30%), and the rest the rain (30%).
        var r = Random.value;
        if (r < 0.4f)
        {
            this._Cor_攻击控制 = this._Mono.StartCoroutine(Cor_三连());
            return;
        }
        else if (r < 0.4f + 0.3f)
        {
            this._Cor_攻击控制 = this._Mono.StartCoroutine(Cor_散射());
            return;
        }
        else
        {
            this._Cor_攻击控制 = this._Mono.StartCoroutine(Cor_箭雨());
            return;
        }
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
        var scalex = Mathf.Abs(this._Mono.transform.localScale.x);
        this._Mono.transform.localScale = new Vector3(this._Data._Pos_追击目标位置.x > this._Mono.transform.position.x
            ? scalex : -scalex, scalex, scalex);
    }

    IEnumerator Cor_三连()
    {
        // Each cycle restarts the 攻击_平射 clip from time 0, waits 0.33, fires, then waits 0.17.
        // Three cycles plus the final 0.2 pause come to 1.7 before returning to standing.
        this._Ani.Play("攻击_平射", 0, 0);

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        F_发射弓箭();
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));

        this._Ani.Play("攻击_平射", 0, 0);

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        F_发射弓箭();
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));

        this._Ani.Play("攻击_平射", 0, 0);

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
        F_发射弓箭();
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        this._Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_散射()
    {
        this._Ani.Play("攻击_平射", 0, 0);

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        // The aim is taken from the enemy's root position, which is also where the arrows spawn.
        Vector2 dir = (this._Data._Pos_追击目标位置 - this._Mono.transform.position).normalized;

        // Five arrows share one aim: straight, then ±4 and ±8 through the Rotate extension. Only
        // the first two calls play the sound.
        F_发射弓箭(dir, true);
        F_发射弓箭(dir.Rotate(4), true);
        F_发射弓箭(dir.Rotate(-4));
        F_发射弓箭(dir.Rotate(8));
        F_发射弓箭(dir.Rotate(-8));

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        this._Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_箭雨()
    {
        this._Ani.Play("攻击_向上射", 0, 0);
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));

        for (int i = 0; i < 9; i++)
        {
            // The offset is a random point in the unit disc stretched to 3 wide and 5 tall on each
            // side; for example, (0.5, -0.2) becomes (1.5, -1.0).
            var randompos = (Vector3)Random.insideUnitCircle;
            randompos.x *= 3f;
            randompos.y *= 5;

            // The sound plays when i is 0, 3 or 6, so three times across the nine shots.
            F_发射弓箭(this._Mono组件.transform.position
                , this._Data._Pos_追击目标位置 + randompos, i % 3 == 0);
        }

        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.17f));
        yield return this._Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        this._Mono.ChangeState(EnemyStateName_Type.站立);
    }


    #region Action
    void F_发射弓箭()
    {
        AudioManager.Instance.F_Play_SFX_弓狼射箭();
        var projectile = GameObject.Instantiate(this._Mono_天将._弓箭Prefab,
            this._Mono.transform.position, Quaternion.identity);
        projectile.F_Init((this._Data._Pos_追击目标位置 - this._Mono.transform.position).normalized, this._Mono._Data._Atk);
    }
    void F_发射弓箭(Vector2 dir, bool 需要音效 = false)
    {
        if (需要音效) { AudioManager.Instance.F_Play_SFX_弓狼射箭(); }
        var projectile = GameObject.Instantiate(this._Mono_天将._弓箭Prefab,
            this._Mono.transform.position, Quaternion.identity);
        projectile.F_Init(dir, this._Mono._Data._Atk);
    }

    /// <summary>
    /// Rain projectile: it receives a target point rather than a direction, and its damage comes
    /// from _C_攻击判断._伤害 instead of _Data._Atk.
    /// </summary>
    void F_发射弓箭(Vector2 当前位置, Vector2 目标位置, bool 需要音效 = false)
    {
        if (需要音效) { AudioManager.Instance.F_Play_SFX_弓狼射箭(); }
        var projectile = GameObject.Instantiate(this._Mono_天将._投射物Prefab,
            当前位置, Quaternion.identity);
        projectile.F_Init(目标位置, this._Mono组件._C_攻击判断._伤害);
    }
    #endregion
}
