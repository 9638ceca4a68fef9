/*
 * Standing state for 蜢虫精 with two modes. In cocoon, the enemy idles and may burst out on its own
 * when an enemy enters attack range. Out of cocoon, it behaves as a normal idle that chases on
 * sight or wanders when the timer expires.
 */
using UnityEngine;

public class EnemyState_蜢虫精_站立 : EnemyState_狼剑客
{
    EnemyAI_蜢虫精 _Mono蜢虫精;

    bool _会主动出击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The base result is discarded and this state is returned after caching the typed owner,
        // which must be EnemyAI_蜢虫精.
        base.Init(data);
        _Mono蜢虫精 = (EnemyAI_蜢虫精)data._Mono;
        return this;
    }

    public override void OnEnter()
    {
        if (_Mono蜢虫精._茧状态)
        {
            // The animation starts at a random normalized time, so several cocoons don't animate
            // in step.
            _Ani.Play("站立_茧", 0, Random.value);
            _Rb2D.velocity = Vector2.zero;
            // The 20% chance is rolled once per entry. A cocoon that fails the roll waits to be
            // hit.
            _会主动出击 = Random.value < 0.2f;
        }
        else
        {
            _Ani.Play("站立");
            _Rb2D.velocity = Vector2.zero;
            _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
        }
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        if (_Mono蜢虫精._茧状态)
        {
            if (_会主动出击 && _Data._攻击范围有敌人)
            {
                _Mono蜢虫精.F_取消茧状态();
            }
        }
        else
        {
            _Timer -= Time.deltaTime;
            if (_Data._视野范围有敌人)
            {
                ChangeState(EnemyStateName_Type.追击);
            }

            // The timer is rerolled before the switch to walking, so the next stand gets a fresh
            // duration.
            if (_Timer <= 0)
            {
                _Timer = Random.Range(_Data._站立时间_x, _Data._站立时间_y);
                ChangeState(EnemyStateName_Type.散步);
            }
        }
    }
}
