/*
 * Runs the player's state while holding a lit firecracker. Init reads the countdown and
 * self-damage once; OnEnter resets the timers and shows the countdown UI. Each update ticks the
 * countdown, and when it runs out the player takes the self-damage, switches to the death or hit
 * state, and the firecracker explodes. Releasing either attack throws it and returns to normal
 * movement. Incoming hits cost health and briefly pause movement through the hit timer.
 */
using BELTELIO;
using UnityEngine;

/// <summary>
/// Carrying a lit firecracker: moves slowly and throws it on attack release, or it explodes in
/// hand.
/// </summary>
public class PlayerState_爆竹 : Player_StateBase
{
    private float _受击Timer;
    private float _倒计时Time;
    private float _倒计时Timer;
    private float _反噬伤害;

    private bool _已经引爆;

    public override Player_StateBase Init(Player_StateData data)
    {
        var info = MyDataManager.Instance._SOData_Enemy.F_基础数值(10309);
        // Countdown and self-damage are read from enemy data 10309 as its health and stagger
        // fields.
        _倒计时Time = info._生命值;
        _反噬伤害 = info._僵直增幅;
        return base.Init(data);
    }
    public override void OnEnter()
    {
        _Timer = 0;
        _已经引爆 = false;
        // Starting at -1 keeps the hit pause, which only runs while the timer is above 0, off on
        // entry.
        _受击Timer = -1;
        _倒计时Timer = _倒计时Time;

        _Mono._Curr爆竹._ItemUI_倒计时._可见性 = true;
        _Mono._Curr爆竹._ItemUI_倒计时.F_SetTarget(_Mono组件._TipsUI);

        AudioManager.Instance.F_Play_SFX_投掷();
    }

    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        // Once detonated, later updates do nothing, so self-damage and the explosion happen only
        // once per entry.
        if (_已经引爆) return;
        _倒计时Timer -= Time.deltaTime;
        // The text is rounded to one decimal, e.g. 2.96 shows as "3.0".
        _Mono._Curr爆竹._ItemUI_倒计时.F_SetText(_倒计时Timer.ToString("0.0"));
        if (_倒计时Timer <= 0)
        {
            _已经引爆 = true;
            // Knockback source is set one unit to the side the player faces.
            _Mono._BeAttack_Pos = (Vector2)_Mono.transform.position + new Vector2(_Data._朝向右边 ? 1 : -1, 0);
            _Mono._BeAttack_击退力度 = 20;
            // With immunity on, no health is lost, but the player still enters the hit state.
            if (!GameManager._免疫伤害)
            {
                _Data._Curr生命 -= _反噬伤害;
            }

            if (_Data._Curr生命 <= 0)
            {
                _Mono.ChangeToState(Player_StateName_Type.死亡);
            }
            else
            {
                _Mono.ChangeToState(Player_StateName_Type.受击);
            }

            // The explosion is set one unit above the player, after the state change is requested.
            _Mono._Curr爆竹.F_引爆(_Mono组件.transform.position + new Vector3(0, 1));
        }
        else
        {
            // The countdown above keeps running during the hit pause; only movement and animation
            // stop.
            if (_受击Timer > 0)
            {
                _受击Timer -= Time.deltaTime;
                return;
            }

            if (F_PlayerMove(8))
            {
                _Ani.Play(AniID._Player_举爆竹_移动);
            }
            else
            {
                _Ani.Play(AniID._Player_举爆竹_站立);
            }
        }
    }
    public override void F_重攻击Down()
    {

    }
    public override void F_轻攻击Down()
    {

    }
    public override void F_重攻击Up()
    {
        F_丢爆竹();
    }
    public override void F_轻攻击Up()
    {
        F_丢爆竹();
    }
    private void F_丢爆竹()
    {
        AudioManager.Instance.F_Play_SFX_投掷();
        _Mono._Curr爆竹._ItemUI_倒计时.F_SetTarget(null);
        // The firecracker keeps the remaining countdown after the throw.
        _Mono._Curr爆竹.F_被丢出(_倒计时Timer, _Mono.transform.position, new Vector2(_Data._朝向右边 ? 1 : -1, 0));
        ChangeToState(Player_StateName_Type.正常移动);

    }

    public override void F_装备AK()
    {

    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        // Raising drag to 5 damps the knockback velocity set below.
        _Mono组件._Rb2D.drag = 5;
        _Mono._BeAttack_Pos = attackInfo.atk_Pos;
        _Mono._BeAttack_击退力度 = attackInfo.atk_击退力度;
        
        _Data._Curr生命 -= attackInfo.atk_生命;
        if (_Data._Curr生命 <= 0)
        {
            _Mono.ChangeToState(Player_StateName_Type.死亡);
        }
        else
        {
            // After a hit, movement and animation pause for 0.12 s while knockback plays.
            _受击Timer = 0.12f;
            // Knockback is horizontal only and away from the attacker, e.g. attacker at x=3,
            // player at x=1 gives velocity (-force, 0).
            _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized * _Mono._BeAttack_击退力度;
            F_玩家转向(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
        }
    }
}
