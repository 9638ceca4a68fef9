/*
 * A stance that moves the player while showing the 打飞机云 object, with a ranged guard on the spin
 * input. F_棍花Down needs at least 1 stamina. It then subscribes the hit callback, sets ranged
 * immunity and caches the charge gained per hit. While the guard is up, stamina drains each frame,
 * and F_棍花Up ends the guard once stamina falls below 1. BeAttack blocks ranged hits during the
 * guard and takes health damage otherwise. At zero health it switches to 死亡, keeping the cloud
 * shown.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_打飞机 : Player_StateBase
{
    private float _棍势值;
    private bool _NextState_Is死亡状态;

    public PlayerState_打飞机()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1010);
    }

    public override void OnEnter()
    {
        _Ani.Play(AniID._Player_站立);
        _Mono组件._打飞机云.SetActive(true);
        _NextState_Is死亡状态 = false;
    }
    public override void F_攻击命中回调()
    {
        _Data._Curr蓄力 += _棍势值;
    }
    public override void OnExit()
    {
        _Mono._静止玩家 = false;
        F_棍花Up();
        if (!_NextState_Is死亡状态)
        {
            _Mono组件._打飞机云.SetActive(false);
        }
    }

    public override void OnUpdate()
    {
        F_PlayerMove(16, false);
        if (_Data._Is免疫远程)
        {
            // The drain is five times the move's per-second stamina cost: a cost of 10 removes 50
            // stamina per second.
            _Data._Curr气力 -= _Data_Player_招式系数._气力消耗 * Time.deltaTime * 5;
            if (_Data._Curr气力 < 1)
            {
                F_棍花Up();
                return;
            }
        }
    }
    public override void F_棍花Down()
    {
        if (_Data._Is免疫远程)
        {
            // Returns while the guard is already up, so a repeated press neither restarts the
            // animation nor recomputes the charge value.
            return;
        }

        if (_Data._Curr气力 < 1)
        {
            return;
        }

        _Ani.Play(AniID._Player_棍花);
        F_创建攻击命中回调();
        _Data._Is免疫远程 = true;

        // 如果已经解锁
        if (MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(101) > 0.5f)
        {
            _Mono._m开启反弹弹道 = true;
        }

        _棍势值 = _Data_Player_招式系数._棍势值 + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1101);
    }
    public override void F_棍花Up()
    {
        _Ani.Play(AniID._Player_站立);
        _Mono._m开启反弹弹道 = false;
        _Data._Is免疫远程 = false;
        _Mono组件._C_攻击判断._攻击命中回调 -= F_攻击命中回调;
    }


    public override void BeAttack(AttackInfo attackInfo)
    {
        // While _静止玩家 is set, every attack is ignored; OnExit clears the flag.
        if (_Mono._静止玩家)
        {
            return;
        }

        // 反弹 弓箭
        if (_Data._Is免疫远程
        && attackInfo.atk_Is远程
        )
        {
            // A blocked ranged hit costs 25 stamina and no health, and spawns sparks at the hit
            // point aimed toward the player.
            _Data._Curr气力 -= 25;
            Debug.LogError($"格挡弓箭");
            GameObject.Instantiate(_Mono组件._特效_火花Prefab, attackInfo.atk_Pos, Quaternion.identity)
            .F_Init(((Vector2)_Mono组件.transform.position - attackInfo.atk_Pos).normalized);
            return;
        }

        // 被打死了
        _Data._Curr生命 -= attackInfo.atk_生命;
        _Mono._BeAttack_Pos = attackInfo.atk_Pos;
        _Mono._BeAttack_击退力度 = attackInfo.atk_击退力度;
        if (_Data._Curr生命 <= 0)
        {
            // This flag tells OnExit to leave the cloud shown; 死亡's own OnExit hides it.
            _NextState_Is死亡状态 = true;
            _Mono.ChangeToState(Player_StateName_Type.死亡);
            EventArgs_Player_死亡.Trigger();
        }
    }
}
