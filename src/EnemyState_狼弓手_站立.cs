/*
 * Idle state that gates attacks. After a 0.2 settle timer, if a target is in view it turns toward
 * it and switches to attacking once a random cooldown has elapsed. With no target it asks for 站立
 * again.
 */
using UnityEngine;
public class EnemyState_狼弓手_站立 : EnemyState_狼弓手
{
    private float _1 = 0.5f;
    private float _2 = 3.5f;
    private float _攻击间隔;

    /// <summary>
    /// Replaces the 0.5/3.5 defaults with the data's 追击时间_x and 追击时间_y, which are read after
    /// base.Init(data); those two values then bound every cooldown roll.
    /// </summary>
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        this._攻击间隔 = 0f;
        base.Init(data);
        this._1 = this._Data._追击时间_x;
        this._2 = this._Data._追击时间_y;
        return this;
    }
    public override void OnEnter()
    {
        this._Ani.Play("站立");
        this._Timer = 0.2f;
        // With bounds 0.5 and 3.5 the wait falls anywhere in that range. The cooldown already
        // counts down while the 0.2 timer is running, so a short roll fires as soon as the timer
        // ends.
        this._攻击间隔 = UnityEngine.Random.Range(this._1, this._2);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        this._Timer -= Time.deltaTime;

        if (this._攻击间隔 > 0)
        {
            this._攻击间隔 -= Time.deltaTime;
        }

        if (this._Timer <= 0)
        {
            if (_Data._视野范围有敌人)
            {
                var scalex = Mathf.Abs(this._Mono.transform.localScale.x);
                this._Mono.transform.localScale = new Vector3(this._Data._Pos_追击目标位置.x > this._Mono.transform.position.x
                    ? scalex : -scalex, scalex, scalex);

                if (this._攻击间隔 <= 0)
                {
                    this._攻击间隔 = Random.Range(_1, _2);
                    this.ChangeState(EnemyStateName_Type.攻击);
                    return;
                }
            }
            else
            {
                this.ChangeState(EnemyStateName_Type.站立);
            }

        }
    }
}
