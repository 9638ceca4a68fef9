/*
 * Runs the 阴兵焦尸 idle state in three modes held in two flags. Disguised mode waits for a target to
 * come into view. Revealing mode waits for the 解除伪装 clip length, then attacks or chases according
 * to the enemy's flag. Plain standing mode chases on sight, or walks once the random stand time
 * runs out.
 */
using System;
using UnityEngine;

public class EnemyState_阴兵焦尸_站立 : EnemyState_狼剑客
{
    private EnemyAI_阴兵焦尸 _Mono_阴兵焦尸;
    private bool _伪装中;
    private bool _解除伪装中;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_阴兵焦尸 = (EnemyAI_阴兵焦尸)data._Mono;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;

        if (_Mono_阴兵焦尸._是伪装)
        {
            _伪装中 = true;
            // _Timer is not set while disguised. The reveal branch in OnUpdate sets it when a
            // target appears.
            _解除伪装中 = false;
            _Ani.Play("伪装");
        }
        else
        {
            _伪装中 = false;
            _Ani.Play("站立");
            // The float form of Random.Range gives a stand time between _站立时间_x and _站立时间_y.
            _Timer = UnityEngine.Random.Range(_Data._站立时间_x, _Data._站立时间_y);
        }
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        // Checked first, so once the reveal has started, further sightings do not restart it.
        if (_解除伪装中)
        {
            _Timer -= Time.deltaTime;
            if (_Timer <= 0)
            {
                _解除伪装中 = false;
                if (_Mono_阴兵焦尸._解除伪装后直接攻击)
                {
                    ChangeState(EnemyStateName_Type.攻击);
                }
                else
                {
                    ChangeState(EnemyStateName_Type.追击);
                }
            }
        }
        else
        {
            if (_伪装中)
            {
                if (_Data._视野范围有敌人)
                {
                    _解除伪装中 = true;
                    // Clearing _是伪装 on the enemy means the next 站立 entry plays 站立 instead of 伪装.
                    _Mono_阴兵焦尸._是伪装 = false;
                    _Ani.Play("解除伪装");
                    // The wait equals the 解除伪装 animation length looked up by name, so the state
                    // change comes as the clip ends.
                    _Timer = _Data._Dict_Anis_name_time["解除伪装"];
                }
            }
            else
            {
                _Timer -= Time.deltaTime;
                if (_Data._视野范围有敌人)
                    ChangeState(EnemyStateName_Type.追击);
                if (_Timer <= 0)
                    ChangeState(EnemyStateName_Type.散步);
            }
        }
    }
}
