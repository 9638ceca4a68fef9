/*
 * Drives one boss's body and damage. It registers five state objects and bounces the boss off
 * whatever it hits while _在移动 is set. It spawns the shock-wave prefab and scales every incoming
 * hit before subtracting it from health. The states work through its public fields: 追击 writes
 * _MoveDir and _在移动, 受击 and 站立 toggle _易伤, and BeAttack reads _易伤 to choose the damage multiplier.
 */
using DG.Tweening;
using BELTELIO;
using System;
using UnityEngine;

public class EnemyAI_蝜蝂 : EnemyAI_Boss
{
    public Vector2 _MoveDir;
    public float _MoveSpeed = 4;
    public float _MoveSpeed2 = 8;
    public bool _在移动;
    public GameObject _震荡波Prefab;
    public Transform _Tsf_我来助你;
    public Animator _Ani_我来助你;
    public bool _易伤;
    public Transform _Tsf_Model2;
    private float _定身前Drag;
    private Tween _Tween_震动;

    public override Enum_对话 _对话类型_见面
    {
        get
        {
            return Enum_对话.斯哈里国蝜蝂前置对话;
        }
    }
    public override Enum_对话 _对话类型_死亡
    {
        get
        {
            return Enum_对话.战胜蝜蝂;
        }
    }

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_蝜蝂_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_蝜蝂_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_蝜蝂_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_蝜蝂_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_蝜蝂_攻击().Init(_Data));
        // Detached so the helper stays wherever 追击 places it while the boss moves. Because it no
        // longer goes with the boss, OnDestroy removes it explicitly.
        _Tsf_我来助你.parent = null;

        _在移动 = false;
        _易伤 = false;
    }

    public void F_Ani_生成震荡波()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_地震();
        // Damage is only assigned when a C_攻击判断 exists among the spawned object's children.
        // Otherwise the spawned object is left as it is.
        var v = UnityEngine.Object.Instantiate(_震荡波Prefab, transform.position, Quaternion.identity).GetComponentInChildren<C_攻击判断>();
        if (v != null)
        {
            v._伤害 = _Data._Atk;
        }
    }

    protected override void OnDestroy()
    {
        if (_Tsf_我来助你 != null)
        {
            Destroy(_Tsf_我来助你.gameObject);
        }
        base.OnDestroy();
    }


    public override void F_定身(float 时间)
    {
        base.F_定身(时间);
        // The drag in place before the hold is stored so F_定身结束 can restore it.
        _定身前Drag = _Data._Mono组件._Rb2D.drag;
        _Data._Mono组件._Rb2D.drag = 5;
    }
    public override void F_定身结束()
    {
        base.F_定身结束();
        _Data._Mono组件._Rb2D.drag = _定身前Drag;

    }
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (_在移动 == false)
        {
            return;
        }

        if (_Is被定)
        {
            return;
        }

        // Reflects the travel direction off the first contact's normal. For example, moving (0.71,
        // 0.71) into a wall with normal (-1, 0) gives (-0.71, 0.71), velocity becomes that times
        // _MoveSpeed, and x below 0 sets scale x to 1.
        Vector2 hitNormal = collision.contacts[0].normal;
        _MoveDir = Vector2.Reflect(_MoveDir, hitNormal);
        _Data._Mono组件._Rb2D.velocity = _MoveDir * _MoveSpeed;
        _Data._Mono.transform.localScale = new Vector3(_MoveDir.x < 0 ? 1 : -1, 1, 1);
    }
    /// <summary>
    /// Empty override: the base version is not called.
    /// </summary>
    protected override void OnCollisionStay2D(Collision2D collision)
    {

    }

    private void F_震动()
    {
        if (_Tween_震动 != null)
        {
            _Tween_震动.Kill();
        }
        Debug.LogError("震动");
        // Resetting the model first keeps a killed shake from leaving the model offset.
        _Tsf_Model2.localPosition = Vector2.zero;
        _Tween_震动 = _Tsf_Model2.DOShakePosition(0.5f, 0.2f, 10);
    }
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_Data._Is死亡)
        {
            return;
        }

        if (_Data._Is虚幻)
        {
            return;
        }

        F_震动();


        if (_Is被定)
        {
            // The hold bonuses apply before the multiplier below, so they are multiplied too.
            // Attack 5, bonus 2 and factor 0.5 give (5 + 2) × 1.5 = 10.5, then 105, or 315 with
            // _易伤 set.
            attackInfo.atk_生命 += MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1402);
            attackInfo.atk_生命 *= 1f + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1403);
        }

        if (_易伤)
        {
            attackInfo.atk_生命 *= 30;
        }
        else
        {
            attackInfo.atk_生命 *= 10;
        }

        if (_Cor_受击变色 != null)
        {
            StopCoroutine(_Cor_受击变色);
        }
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());


        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP, true);
        if (_Data._Curr生命 <= 0)
        {
            BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
            ChangeState(EnemyStateName_Type.死亡);
        }
    }




}
