/*
 * Holds the states of the boss that climbs pillars. Standing waits a random time, then climbs a
 * pillar, attacks, or requests 站立 again. Climbing tweens the model up, moves the root to the
 * chosen pillar and tweens back down. Being hit gives a short flinch on the ground, or a long stun
 * when reached from a broken pillar. Attacking throws one or two rocks on a pausable clock. Death
 * reports the defeat. The states share the boss's _在地面 flag, its current pillar and its pillar
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 沙国王各状态的基类
/// </summary>
public class EnemyState_沙国王 : EnemyState_Boss
{
    /// <summary>
    /// Set in Init. Subclasses read and write the boss's flag and pillar fields through this
    /// reference.
    /// </summary>
    protected EnemyAI_沙国王 _mMono_沙国王;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _mMono_沙国王 = (EnemyAI_沙国王)data._Mono;
        return base.Init(data);
    }
}

/// <summary>
/// 跳柱子
/// </summary>
public class EnemyState_沙国王_上柱子 : EnemyState_沙国王
{
    private Coroutine _Cor_攻击控制;
    private Tween tweenY;

    public override void OnEnter()
    {
        // Collider off for the jump. In this code it comes back on only when _在地面 is set to true.
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Ani.Play("移动");

        _Cor_攻击控制 = _Mono组件.StartCoroutine(Cor_上柱子());
    }

    public override void OnExit()
    {
        if (_Cor_攻击控制 != null)
        {
            _Mono组件.StopCoroutine(_Cor_攻击控制);
            _Cor_攻击控制 = null;
        }

        if (tweenY != null)
        {
            // Stops a half-finished tween when the climb is interrupted, so the model is not moved
            // after leaving the state.
            tweenY.Kill();
        }
    }

    private IEnumerator Cor_上柱子()
    {
        Transform tsf = _Mono组件._SR_Model.transform;
        // Rises 10 units over 0.5 s. The 0.51 s waits let each tween finish, and the root is
        // teleported while the model is high.
        tweenY = tsf.DOLocalMoveY(10, 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.51f);
        tweenY = tsf.DOLocalMoveY(0, 0.5f).SetEase(Ease.Linear);
        // Needs _当前柱子 set before entry; F_爬柱子 assigns it just before requesting this state.
        _Data._Mono.transform.position = _mMono_沙国王._当前柱子.F_得到站立的位置();
        yield return new WaitForSeconds(0.51f);
        tweenY = null;

        ChangeState(EnemyStateName_Type.站立);
    }
}

/// <summary>
/// 受击
/// </summary>
public class EnemyState_沙国王_受击 : EnemyState_沙国王
{
    public override void OnEnter()
    {
        // On the ground, the boss flinches for 1.5 s. Off it (reached through F_柱子碎裂), it is
        // stunned for 4.5 s and put back on the ground, which re-enables the collider and resets
        // the model z.
        if (_mMono_沙国王._在地面)
        {
            _Ani.Play("受击");
            // Turns to face the side the hit came from.
            _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1f, 1f);
            _Timer = 1.5f;
        }
        else
        {
            _Ani.Play("眩晕");
            _Timer = 4.5f;

            _mMono_沙国王._在地面 = true;
        }
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}

/// <summary>
/// 沙王攻击
/// </summary>
public class EnemyState_沙国王_攻击 : EnemyState_沙国王
{
    private Coroutine _Cor_攻击控制;
    private EnemyAI_沙国王 _Mono_沙国王;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_沙国王 = (EnemyAI_沙国王)data._Mono;

        return this;
    }

    public override void OnEnter()
    {
        _Ani.Play("攻击");
        _Rb2D.velocity = Vector2.zero;
        // The state length is the 攻击 animation's stored duration. The timer ends the state, and
        // OnExit then stops any throw still pending.
        _Timer = _Data._Dict_Anis_name_time["攻击"];

        _Cor_攻击控制 = _Mono.StartCoroutine(Cor_攻击控制());
    }

    public override void OnExit()
    {
        if (_Cor_攻击控制 != null)
        {
            _Mono.StopCoroutine(_Cor_攻击控制);
            _Cor_攻击控制 = null;
        }
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        _Mono.transform.localScale =
            new Vector3(_Data._Pos_追击目标位置.x > _Mono.transform.position.x ? 1 : -1, 1f, 1f);

        if (_Timer <= 0)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }

    private IEnumerator Cor_攻击控制()
    {
        float time;
        // 50% odds: two rocks at 0.6 s and 0.72 s, or one rock at 0.7 s. The clocks advance only
        // while _Is被定 is false, so a freeze delays the throws. Each throw aims at the target
        // position read at that moment.
        if (Random.value < 0.5f)
        {
            time = 0f;
            while (time < 0.6f)
            {
                if (!_Mono._Is被定)
                {
                    time += Time.deltaTime;
                }

                yield return null;
            }

            _Mono组件.F_发射弹道(_Mono_沙国王._石头Prefab, _Mono.transform.position, _Data._Pos_追击目标位置, _Mono._Data._Atk,
                _Data._Mono);

            time = 0f;
            while (time < 0.12f)
            {
                if (!_Mono._Is被定)
                {
                    time += Time.deltaTime;
                }

                yield return null;
            }

            _Mono组件.F_发射弹道(_Mono_沙国王._石头Prefab, _Mono.transform.position, _Data._Pos_追击目标位置, _Mono._Data._Atk,
                _Data._Mono);
        }
        else
        {
            time = 0f;
            while (time < 0.7f)
            {
                if (!_Mono._Is被定)
                {
                    time += Time.deltaTime;
                }

                yield return null;
            }

            _Mono组件.F_发射弹道(_Mono_沙国王._石头Prefab, _Mono.transform.position, _Data._Pos_追击目标位置, _Mono._Data._Atk,
                _Data._Mono);
        }
    }
}

/// <summary>
/// 死亡
/// </summary>
public class EnemyState_沙国王_死亡 : EnemyState_沙国王
{
    public override void OnEnter()
    {
        // Reports the boss defeat by its enemy id.
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_击败Boss((int)_Mono组件._EnemyID);
        _Mono_Boss.F_Action_Boss死亡();
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1f, 1f, false);
        _Mono组件.F_死亡(_Mono._BeAttack_Pos);
        ((EnemyAI_沙国王)_Mono).F_注销_沙二郎死亡();
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }
}

/// <summary>
/// 巡游
/// </summary>
public class EnemyState_沙国王_站立 : EnemyState_沙国王
{
    /// <summary>
    /// Defaults, replaced in Init by _追击时间_x/_y. The float Random.Range includes both ends, so 1
    /// and 5 give a wait anywhere in [1, 5] s.
    /// </summary>
    private float _1 = 1f;
    private float _2 = 5f;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _1 = _Data._追击时间_x;
        _2 = _Data._追击时间_y;

        return this;
    }

    public override void OnEnter()
    {
        if (_mMono_沙国王._在地面)
        {
            _Ani.Play("站立");
        }
        else
        {
            _Ani.Play("趴");
        }
        _Timer = Random.Range(_1, _2);
        _朝向玩家Timer = 0.5f;
    }

    private float _朝向玩家Timer;

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        _朝向玩家Timer -= Time.deltaTime;

        // Decision order: on the ground, a climb is always tried first. It fails only when no
        // other unbroken pillar exists. With a target in view, a 10% climb roll comes next, then
        // an attack. Otherwise 站立 is requested again.
        if (_Timer <= 0)
        {
            if (_mMono_沙国王._在地面 && F_爬柱子())
            {
                return;
            }

            if (_Data._视野范围有敌人)
            {
                if (Random.value < 0.1f && F_爬柱子())
                {
                    return;
                }

                ChangeState(EnemyStateName_Type.攻击);
                return;
            }
            else
            {
                ChangeState(EnemyStateName_Type.站立);
            }
        }
        else
        {
            // While waiting, the boss re-faces the target at most every 0.5 s.
            if (_朝向玩家Timer <= 0 && _Data._视野范围有敌人)
            {
                _朝向玩家Timer = 0.5f;
                _Mono.transform.localScale =
                    new Vector3(_Data._Pos_追击目标位置.x > _Mono.transform.position.x ? 1 : -1, 1f, 1f);
            }
        }
    }

    private bool F_爬柱子()
    {
        Enemy_不济谷柱子 不济谷柱子 = F_判断爬柱子();
        if (不济谷柱子 != null)
        {
            // Unhooks the old pillar before hooking the new one, so only the current pillar's
            // break calls F_柱子碎裂.
            if (_mMono_沙国王._当前柱子 != null)
            {
                _mMono_沙国王._当前柱子._On_碎裂 -= _mMono_沙国王.F_柱子碎裂;
            }

            _mMono_沙国王._当前柱子 = 不济谷柱子;
            // Clearing the flag turns the collider off and lifts the model to z -4.5 before the
            // climb state starts.
            _mMono_沙国王._在地面 = false;
            _mMono_沙国王._当前柱子._On_碎裂 += _mMono_沙国王.F_柱子碎裂;
            ChangeState(EnemyStateName_Type.追击);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 从未碎裂且不是当前所在的柱子里随机选一根
    /// </summary>
    /// <returns></returns>
    private Enemy_不济谷柱子 F_判断爬柱子()
    {
        if (_mMono_沙国王._List_不济谷柱子.Count == 0)
        {
            return null;
        }

        List<Enemy_不济谷柱子> _Temp_List = new List<Enemy_不济谷柱子>(); ;
        // Walking backwards keeps RemoveAt from skipping entries. Dead pillars are pruned from the
        // boss's shared list for good.
        for (int i = _mMono_沙国王._List_不济谷柱子.Count-1; i >=0; i--)
        {
            if (_mMono_沙国王._List_不济谷柱子[i]._Is死亡)
            {
                _mMono_沙国王._List_不济谷柱子.RemoveAt(i);
            }
            else
            {
                _Temp_List.Add(_mMono_沙国王._List_不济谷柱子[i]);
            }
        }
        if (_mMono_沙国王._当前柱子 != null)
        {
            // The pillar the boss is on is excluded. For example, with three pillars, one dead and
            // one occupied, a single candidate remains.
            _Temp_List.Remove(_mMono_沙国王._当前柱子);
        }

        if (_Temp_List.Count == 0)
        {
            return null;
        }
        // Picks uniformly among the remaining pillars; the integer upper bound is exclusive.
        return _Temp_List[Random.Range(0, _Temp_List.Count)];
    }
}
