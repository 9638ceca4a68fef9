/*
 * Hit reaction: it pushes the enemy sideways away from the hit position, turns it toward that
 * position, and returns to standing after 0.3 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyState_狼弓手_受击 : EnemyState_狼弓手
{
    public override void OnEnter()
    {
        this._Ani.Play("受击");
        // Only the sign is used here: an enemy to the right of the hit gets +1, so its speed is
        // exactly _BeAttack_击退力度.
        this._Rb2D.velocity = new Vector2(this._Mono.transform.position.x > this._Mono._BeAttack_Pos.x ? 1 : -1, 0) * _Mono._BeAttack_击退力度;
        var scalex = Mathf.Abs(this._Mono.transform.localScale.x);
        this._Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > this._Mono.transform.position.x
            ? scalex : -scalex, scalex, scalex);

        this._Timer = 0.3f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        this._Timer -= Time.deltaTime;
        if (this._Timer <= 0)
        {
            this._Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}
