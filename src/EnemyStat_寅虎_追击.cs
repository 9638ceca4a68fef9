/*
 * Pursuit state for 寅虎 that waits on a timer and then switches to attack. The first entry waits a
 * fixed 3.5 s with the 磐石 window open. Later entries wait a random _追击时间_x to _追击时间_y, and half
 * the time they open the window and add 0.66 s. The window closes when the timer runs out.
 */
using BELTELIO;
using System;
using UnityEngine;

/// <summary>
/// 寅虎_状态_追击
/// </summary>
public class EnemyStat_寅虎_追击 : EnemyState_Boss
{
    EnemyAI_寅虎 _Mono_寅虎;
    bool _是第一次 = true;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
       // The cast requires the owning AI to be EnemyAI_寅虎.
       _Mono_寅虎= (EnemyAI_寅虎)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {

        if (_是第一次)
        {
            _是第一次 = false;
            _Timer = 3.5f;
            _Mono_寅虎._可以磐石 = true;
        }
        else
        {
            // The window is left unchanged when the 50% roll fails, because the timeout below has
            // already cleared it.
            _Timer = UnityEngine.Random.Range(this._Data._追击时间_x, this._Data._追击时间_y);
            if(UnityEngine.Random.value<0.5f)
            
            {
                _Mono_寅虎._可以磐石 = true;
                _Timer += 0.66f;
            }
        }
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer < 0)
        {
            _Mono_寅虎._可以磐石 = false;
            _Mono.ChangeState(EnemyStateName_Type.攻击);

        }
    }

    public override void OnExit()
    {
        _Timer = 5;
    }
}
