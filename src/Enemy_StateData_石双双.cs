/*
 * Gives the shared state machine the 石双双 sensing rules. A summoned 石双双 always counts as seeing a
 * target; otherwise a target in either the sight range or the attack range counts. The chase
 * position prefers the attack-range target, then the sight-range target, and falls back to
 * GameManager's _PC object.
 */
using UnityEngine;
using BELTELIO;

public class Enemy_StateData_石双双 : Enemy_StateData_Base
{
    public EnemyAI_石双双 _Mono_石双双;
    public Enemy_StateData_石双双(EnemyAI_狼剑客 mono) : base(mono)
    {
        // A direct cast, so passing any other 狼剑客 throws InvalidCastException.
        _Mono_石双双 = (EnemyAI_石双双)mono;
    }

    public override bool _视野范围有敌人
    {
        get
        {
            if (_Mono_石双双._Is召唤)
            {
                return true;
            }
            return _Mono组件._视野范围._范围内发现敌人 || _Mono组件._攻击范围._范围内发现敌人;
        }
    }
    public override bool _攻击范围有敌人
    {
        get
        {
            return _Mono组件._攻击范围._范围内发现敌人;
        }
    }
    public override Vector3 _Pos_追击目标位置
    {
        get
        {
            if (_攻击范围有敌人)
            {
                return _Mono组件._攻击范围._目标位置;
            }
            else if (_Mono组件._视野范围._范围内发现敌人)
            {
                return _Mono组件._视野范围._目标位置;
            }
            else
            {
                return GameManager.Instance._PC.transform.position;
            }
        }
    }
}
