/*
 * Holds the boss still with drag 5 for 1 to 3 seconds, clearing _易伤, then switches to 追击.
 */
using UnityEngine;

public class EnemyState_蝜蝂_站立 : EnemyState_Boss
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
        _Rb2D.drag = 5;
        _Rb2D.velocity = Vector2.zero;
        _Timer = Random.Range(1f, 3f);

        _Mono_蝜蝂._易伤 = false;
    }
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            ChangeState(EnemyStateName_Type.追击);
        }
    }
}
