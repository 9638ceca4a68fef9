/*
 * Base for enemy states: exposes the shared data's AI, component, rigidbody and animator, and
 * routes state changes through the AI so its dead and 虚幻 guards apply.
 */
using System.Collections;
using BELTELIO;
using UnityEngine;

public class EnemyState_Base : BELTELIO_State<EnemyState_Base, Enemy_StateData_Base>
{
    protected float _Timer;

    public EnemyAI_Base _Mono
    {
        get => _Data._Mono;
    }

    public EnemyMono组件 _Mono组件
    {
        get => _Data._Mono组件;
    }

    public Rigidbody2D _Rb2D => _Mono组件._Rb2D;
    public Animator _Ani => _Mono组件._Ani;

    public void ChangeState(EnemyStateName_Type stateName)
    {
        _Mono.ChangeState(stateName);
    }

    public IEnumerator Cor_用于子类延迟等待(float time1)
    {
        while (time1 > 0)
        {
            // Time only runs down while not stunned, so a stun pauses the wait.
            if (!_Mono._Is被定) time1 -= Time.deltaTime;

            yield return null;
        }
    }
}
