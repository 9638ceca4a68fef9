/*
 * Leaps once toward the player's current position at _MoveSpeed2 with drag 0, and ignores
 * collisions between layers 6 and 3 for the jump clip's stored length before returning to 站立. _在移动
 * is already false after 追击 exits, so the boss does not bounce off what it hits during the leap.
 */
using BELTELIO;
using UnityEngine;

public class EnemyState_蝜蝂_攻击 : EnemyState_Boss
{
    private EnemyAI_蝜蝂 _Mono_蝜蝂;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_蝜蝂 = (EnemyAI_蝜蝂)data._Mono;
        return this;
    }
    public override void OnEnter()
    {
        _Rb2D.drag = 0;
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Ani.Play("跳跃");
        _Timer = _Data._Dict_Anis_name_time["跳跃"];
        _Mono_蝜蝂._MoveDir = (Vector2)(GameManager.Instance._PC.transform.position - _Mono.transform.position).normalized;
        _Rb2D.velocity = _Mono_蝜蝂._MoveDir * _Mono_蝜蝂._MoveSpeed2;
        _Data._Mono.transform.localScale = new Vector3(_Mono_蝜蝂._MoveDir.x < 0 ? 1 : -1, 1, 1);
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.站立);
        }
    }
    public override void OnExit()
    {
        // Restores the layer 6 and 3 collisions that OnEnter switched off.
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }
}
