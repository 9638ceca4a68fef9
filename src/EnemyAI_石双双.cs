/*
 * An enemy that may start disguised, fires a one-time spray of projectiles on the first hit that
 * leaves it at or below half health, and can be summoned at runtime. F_召唤 subscribes to the
 * map-switch event, which destroys the object, then runs Init, adds the drop-in state, resets and
 * enters it. OnDestroy unsubscribes and removes the HP bar. _Data lazily builds an
 * Enemy_StateData_石双双, so the same object is reachable through _Data_石双双. The flags _是伪装, _已经喷射
 * and _喷射中 are set here and read by the standing, hurt and attack states.
 */
using DG.Tweening;
using BELTELIO;
using System;
using UnityEngine;

public class EnemyAI_石双双 : EnemyAI_狼剑客
{
    /// <summary>
    /// Starts as an empty delegate; F_召唤 appends the caller's death callback to it, and BeAttack
    /// invokes it on a killing hit.
    /// </summary>
    private Action _OnDie = () => { };
    public bool _设置_是伪装;
    [HideInInspector]
    public bool _是伪装;
    [HideInInspector]
    public bool _已经喷射;
    [HideInInspector]
    public bool _喷射中;
    [HideInInspector]
    public bool _Is召唤;
    public C_弹道_弓箭 _喷射Prefab;
    public bool _解除伪装后直接攻击;


    protected Enemy_StateData_石双双 _mData_石双双;
    protected override void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
        if (_Data._UI_HP != null)
        {
            Destroy(_Data._UI_HP.gameObject);
        }
    }

    private void F_On_Event_切换地图(BELTELIO.BELTELIO_EventArgs args)
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 被召唤时初始化
    /// </summary>
    public virtual void F_召唤(Action onDie)
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
        Init();

        if (onDie != null)
        {
            _OnDie += onDie;
        }
        _FSM.AddState(EnemyStateName_Type.飞升, new EnemyState_石双双_空降().Init(_Data));
        _Is召唤 = true;
        // Clearing _设置_是伪装 before F_重置 makes the reset copy false into _是伪装, so a summoned enemy
        // starts undisguised even if Init had copied true.
        _设置_是伪装 = false;
        _Data.F_显示();
        F_重置();
        ChangeState(EnemyStateName_Type.飞升);
    }
    public override Enemy_StateData_Base _Data
    {
        get
        {
            // The data is rebuilt when _首次更新Data is set or none exists. Assigning both fields
            // keeps _Data_石双双 pointing at the object that _Data returns.
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData_石双双 = new Enemy_StateData_石双双(this);
                _mData = _mData_石双双;
            }
            return _mData;
        }
    }
    public Enemy_StateData_石双双 _Data_石双双
    {
        get { return _mData_石双双; }
    }

    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log($"{this.name}>>已经初始化！");
            return;
        }
        _Is召唤 = false;
        _是伪装 = _设置_是伪装;
        _已经进入初始化 = true;
        _已经喷射 = false;
        _喷射中 = false;
        var data = _Data; // 确保初始化数据
        _FSM.AddState(EnemyStateName_Type.散步, new EnemyState_狼剑客_散步().Init(_Data_石双双));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_狼剑客_追击().Init(_Data_石双双));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_狼剑客_死亡().Init(_Data_石双双));
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_石双双_站立().Init(_Data_石双双));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_石双双_受击().Init(_Data_石双双));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_石双双_攻击().Init(_Data_石双双));
    }
    public override void F_重置()
    {
        _是伪装 = _设置_是伪装;
        _已经喷射 = false;
        _喷射中 = false;
        base.F_重置();
    }
    public override void BeAttack(AttackInfo attackInfo)
    {
        // Hits are ignored while dead or 虚幻, so no damage, knockback or stagger applies.
        if (_Data._Is死亡)
        {
            return;
        }
        if (_Data._Is虚幻)
        {
            return;
        }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
        Debug.Log($"<<{this.name}>>被攻击<<{attackInfo.atk_生命}>>");

        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;

        if (_Cor_受击变色 != null)
        {
            StopCoroutine(_Cor_受击变色);
        }
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        // 掉血
        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);

        if (_Data._Curr生命 <= 0)
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
            _OnDie?.Invoke();
            ChangeState(EnemyStateName_Type.死亡);
            return;
        }
        else if (_已经喷射 == false && _Data._Curr生命 <= _Data._MaxHP / 2f)
        {
            _已经喷射 = true;
            _喷射中 = true;
            ChangeState(EnemyStateName_Type.攻击);
        }
        else
        {
            _Data._Curr僵直数值 += attackInfo.atk_僵直;
            // Stagger builds up per hit. When it reaches the max it resets and the max grows by
            // _僵直数值增长, so for example a max of 10 with growth 5 staggers at 10, then at 15. Below
            // the max, the enemy is only knocked back horizontally at 0.8 of the hit force, away
            // from the hit position.
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;
                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                _Data._Mono组件._Rb2D.velocity = _BeAttack_击退力度 * 0.8f * new Vector2((transform.position.x > _BeAttack_Pos.x ? 1 : -1), 0);
            }
        }
    }
    /// <summary>
    /// 小怪召唤拍地板
    /// </summary>
    public void F_Ani_生成地_石双双()
    {
        _Data._StartPos = transform.position;
        //生成拍地板:根据朝向
        float xScale = transform.localScale.x;
        // Spawns the ground-slam effect one unit ahead in the facing direction and mirrors it to
        // match.
        var obj1 = Instantiate(_Data._Mono组件._拍地板特效Prefab, transform.position + new Vector3(xScale > 0 ? 1 : -1, 0, 0), Quaternion.identity);
        obj1.transform.localScale = new Vector3(xScale > 0 ? 1 : -1, 1, 1);
    }
}
