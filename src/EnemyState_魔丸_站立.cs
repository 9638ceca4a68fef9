/*
 * A standing state for 魔丸 that plays 站立 when _Ani_在空中 is true and 升空 when it is false, holding
 * still for a random time from _1 to _2. When the timer ends with _Ani_在空中 true, it chases an
 * enemy in view or stands again. Otherwise it replays 升空 and waits half of a new random time,
 * repeating until the flag turns true.
 */
using UnityEngine;

public class EnemyState_魔丸_站立 : EnemyState_Boss_站立
{
    EnemyAI_魔丸 _Mono_魔丸;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_魔丸 = (EnemyAI_魔丸)data._Mono;
        return base.Init(data);
    }
    public override void OnEnter()
    {
        if (_Mono_魔丸._Ani_在空中)
        {
            _Ani.Play(_AniID_站立);
            _Rb2D.velocity = Vector2.zero;
            _Timer = Random.Range(_1, _2);

        }
        else
        {
            _Ani.Play("升空");
            _Rb2D.velocity = Vector2.zero;
            _Timer = Random.Range(_1, _2);
        }
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0f)
        {
            if (_Mono_魔丸._Ani_在空中)
            {
                if (_Data._视野范围有敌人) ChangeState(EnemyStateName_Type.追击);
                else ChangeState(EnemyStateName_Type.站立);
            }
            else
            {
                _Timer = Random.Range(_1, _2) * 0.5f;
                _Ani.Play("升空");
            }
        }
    }
}
