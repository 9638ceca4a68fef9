/*
 * Drives an enemy's state machine each frame while it can act, and handles hits, a timed stun,
 * showing and hiding, and a recovery teleport when movement keeps hitting walls. State data is
 * built lazily through _Data and shared by every method. Most guards read its _Is死亡 and _Is虚幻
 * flags. Hits go through BeAttack, which lowers HP, grants experience on a kill, and then enters
 * 死亡 or 受击 or applies horizontal knockback. Init runs first in Awake, before the death hook is
 * attached to the state machine's change event.
 */
using System.Collections;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public abstract class EnemyAI_Base : MonoBehaviour, IEnemy, IBeAttack, I定身术
{
    public BELTELIO_FSM<EnemyStateName_Type, EnemyState_Base> _FSM = new();

    public EnemyStateName_Type 当前状态_仅显示;

    /// <summary>
    /// While this is true, the next read of _Data replaces any existing instance with a fresh one
    /// built from this enemy. The getter clears the flag, so this happens once unless something
    /// sets it back.
    /// </summary>
    protected bool _首次更新Data = true;

    public bool _开启游荡模式 = true;

    protected Enemy_StateData_Base _mData;
    public abstract void Init();

    public virtual Enemy_StateData_Base _Data
    {
        get
        {
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData = new(this);
            }

            return _mData;
        }
    }

    public int F_得到阵营()
    {
        return _阵营;
    }

    /// <summary>
    /// Base enemies always report 2. The setter only logs an error and stores nothing, so a
    /// different value needs an override.
    /// </summary>
    public virtual int _阵营
    {
        set => Debug.LogError("WTF??????");
        get => 2;
    }

    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }

    public bool _Is被定 { get; set; }

    protected float _m连续移动撞墙次数;

    /// <summary>
    /// Counts consecutive blocked moves. Every write goes through this setter, so any increment
    /// that reaches 12 triggers the recovery.
    /// </summary>
    public virtual float _连续移动撞墙次数
    {
        get => _m连续移动撞墙次数;
        set
        {
            _m连续移动撞墙次数 = value;

            // Example: eleven blocked checks leave the count at 11. The twelfth resets it to 0,
            // switches to 站立, marks the enemy 虚幻 and fades the model out over 0.75 s. It then
            // moves the enemy back to _StartPos and fades it in over 0.5 s.
            if (_m连续移动撞墙次数 >= 12)
            {
                _m连续移动撞墙次数 = 0;

                _Data.F_隐藏();
                // ChangeState runs before _Is虚幻 is set because ChangeState returns early while
                // that flag is true.
                ChangeState(EnemyStateName_Type.站立);
                // While this is set, _能活动 is false, so Update stops the state machine. BeAttack
                // and F_定身 also ignore the enemy until the fade-out completes.
                _Data._Is虚幻 = true;


                _Data._Mono组件._SR_Model.DOFade(0, 0.75f).OnComplete(() =>
                {
                    _Data._Is虚幻 = false;
                    transform.position = _Data._StartPos;
                    _Data._Mono组件._SR_Model.DOFade(1, 0.5f);
                });
            }
        }
    }

    /// <summary>
    /// Returns true only when the straight line to the target is blocked. dir is the unit vector
    /// toward the target and is set on every path.
    /// </summary>
    public bool F_判断撞墙次数是否增加(Vector2 startPos, Vector2 targetPos, out Vector2 dir)
    {
        var dirVector = targetPos - startPos;

        var distance = dirVector.magnitude;
        dir = dirVector / distance;

        //--太近不会动容易卡死，直接返回
        if (distance < 6.6f)
        {
            _连续移动撞墙次数 = 0;

            return false;
        }

        // 射线检测（检测Default、中立和障碍层）
        if (Physics2D.Raycast(startPos, dir, distance,
                LayerMask.GetMask("Default", "中立", "障碍")))
        {
            // Incrementing through the property makes the 12-block threshold check run.
            _连续移动撞墙次数++;

            return true;
        }

        _连续移动撞墙次数 = 0;

        return false;
    }


    /// <summary>
    /// Update only ticks the state machine while this is true.
    /// </summary>
    public virtual bool _能活动
    {
        get
        {
            if (_Data._Is死亡) return false;
            if (_Data._Is虚幻) return false;
            if (_Is被定) return false;
            return true;
        }
    }

    protected virtual void Awake()
    {
        Init();

        _FSM.OnStateChange += (a, b) =>
        {
            // Raises the component's death event whenever the change event's second argument is
            // 死亡.
            if (b == EnemyStateName_Type.死亡)
            {
                _Data._Mono组件._Event_Evemy死亡();
            }
        };
    }


    protected virtual void Update()
    {
        if (!_能活动) return;

        _FSM.OnUpdate();
    }

    protected virtual void LateUpdate()
    {
        // Runs after Update, so the UI follows the _Tsf_HP anchor's position for this frame.
        _Data.F_设置UI位置(_Data._Mono组件._Tsf_HP.position);
    }

    public virtual void BeAttack(AttackInfo attackInfo)
    {
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        // Restores the starting drag, undoing any drag a move set on the rigidbody.
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;

        //--特殊用法：
        if (_Is被定)
        {
            Debug.Log($"<<{name}>>_Is被定前_被攻击<<{attackInfo.atk_生命}>>");
            attackInfo.atk_生命 += BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1402);
            attackInfo.atk_生命 *= 1f + BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1403);
        }

        Debug.Log($"<<{name}>>被攻击<<{attackInfo.atk_生命}>>");

        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;

        // Restarting keeps a single tint timer, so rapid hits extend the red flash and an earlier
        // coroutine cannot reset the color early.
        if (_Cor_受击变色 != null) StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);
        // A kill grants experience and enters 死亡, then returns before the stagger step, so a
        // lethal hit never knocks back.
        if (_Data._Curr生命 <= 0)
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);

            ChangeState(EnemyStateName_Type.死亡);

            return;
        }

        if (attackInfo.atk_有僵直)
        {
            // Stagger accumulates across hits. Example: with a max of 10 and growth of 5, three
            // hits of 4 reach 12. The value resets to 0, the threshold rises to 15 and the enemy
            // enters 受击.
            _Data._Curr僵直数值 += attackInfo.atk_僵直;
            // Below the threshold, the enemy is pushed horizontally at 0.8 × the knockback force,
            // away from the attack's x position. An enemy level with that x moves toward negative
            // x.
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                //--受击位移：
                _Data._Mono组件._Rb2D.velocity =
                    0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0);
            }
        }
    }

    protected Coroutine _Cor_受击变色;

    /// <summary>
    /// Tints the model red for 0.15 s, then white, and clears the handle so BeAttack sees that no
    /// flash is running.
    /// </summary>
    protected IEnumerator Cor_受击变色()
    {
        _Data._Mono组件._SR_Model.color = new(1, .5f, .5f);

        yield return new WaitForSeconds(0.15f);

        _Data._Mono组件._SR_Model.color = new Color(1, 1, 1);

        _Cor_受击变色 = null;
    }

    public virtual float _受击僵直时长 { get { return 1.8f; } }


    /// <summary>
    /// 使敌人定身
    /// </summary>
    public virtual void F_定身(float 时间)
    {
        // Calls made while already stunned are ignored, so the first duration applies.
        if (_Is被定) return;

        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        _Is被定 = true;

        // Iterates only the direct children of the attack-check object. Disabling each child's
        // Collider2D stops the stunned enemy from dealing hits.
        foreach (Transform item in _Data._Mono组件._C_攻击判断.transform)
        {
            if (item.TryGetComponent<Collider2D>(out var 碰撞器)) 碰撞器.enabled = false;
        }

        _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        _Data._Mono组件._Ani.speed = 0;
        _Data._Mono组件._GO_定身术特效.SetActive(true);
        _Data._Mono组件._GO_定身术特效.transform.localScale = transform.localScale;

        // F_定身结束 undoes each of these changes after 时间 seconds.
        Invoke(nameof(F_定身结束), 时间);
    }

    public virtual void F_定身结束()
    {
        // Returns at once when no stun is active. Animator speed is set to 1, not to any earlier
        // value.
        if (!_Is被定) return;

        foreach (Transform item in _Data._Mono组件._C_攻击判断.transform)
        {
            if (item.TryGetComponent<Collider2D>(out var 碰撞器)) 碰撞器.enabled = true;
        }

        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        _Data._Mono组件._Ani.speed = 1;

        _Is被定 = false;

        _Data._Mono组件._GO_定身术特效.SetActive(false);
    }

    public virtual void F_隐藏()
    {
        _Data._Mono组件._Event_Evemy隐藏();
        _Data.F_隐藏();

        // Ends a stun first, so colliders, animator speed and drag are restored before the object
        // deactivates.
        if (_Is被定) F_定身结束();

        gameObject.SetActive(false);
    }

    private void F_在_Event_Evemy显示_中设置为死亡()
    {
        _Data._Is死亡 = true;
    }

    public virtual void F_显示()
    {
        // Listeners receive a callback that can mark this enemy dead. If one calls it, the enemy
        // stays hidden.
        _Data._Mono组件._Event_Evemy显示(F_在_Event_Evemy显示_中设置为死亡);

        if (_Data._Is死亡)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        // Resets the tint, since a red flash cut short by deactivation would otherwise stay.
        _Data._Mono组件._SR_Model.color = new(1, 1, 1);
        _Data.F_显示();
        ChangeState(EnemyStateName_Type.站立);
    }

    public virtual void F_重置()
    {
        _Data.F_重置死亡状态();
    }

    public virtual void ChangeState(EnemyStateName_Type state)
    {
        // Once the enemy is dead or 虚幻, no state change goes through.
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        _FSM.ChangeState(state);

        // Copies the enemy's scale onto the stun effect again so the effect matches the current
        // facing.
        if (state == EnemyStateName_Type.受击 && _Is被定)
        {
            _Data._Mono组件._GO_定身术特效.transform.localScale = transform.localScale;
        }
    }

    protected virtual void OnDestroy()
    {
        // Reads the field rather than _Data, so destroying the enemy never builds a new data
        // object.
        if (_mData != null) _mData.F_销毁();
    }
}
