/*
 * Stands for 0.4–0.6 s when an enemy is in view or 1.5–2 s otherwise. It then goes to 追击 or 散步,
 * judged by the view at the moment the time runs out.
 */
using UnityEngine;
using BELTELIO;
public class EnemyState_幽魂_站立 : EnemyState_Boss
{
    public override void OnEnter()
    {
        _Ani.Play("站立");
        _Rb2D.velocity = Vector2.zero;
        if (_Data._视野范围有敌人) _Timer = Random.Range(0.4f, 0.6f);
        else _Timer = Random.Range(1.5f, 2f);
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer<=0)
        {
            if (_Data._视野范围有敌人)ChangeState(EnemyStateName_Type.追击);
            else ChangeState(EnemyStateName_Type.散步);
        }
    }
}
