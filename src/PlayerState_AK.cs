/*
 * Runs the player while the AK is equipped. Heavy or light attack down starts firing and up stops
 * it. While firing, the player moves at speed 6 and spawns a muzzle flash and one bullet every
 * _子弹间隔CD. A hit pauses all input handling for 0.22 seconds, and pressing equip again returns to
 * 正常移动.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerState_AK : Player_StateBase
{
    private float _受击Timer;
    private bool _开火;

    public override void OnEnter()
    {
        _Timer = 0;
        _开火 = false;
        _Mono._m开启反弹弹道 = false;

        // A value of -1 means no hit stun, so the first update goes straight to input handling.
        _受击Timer = -1;
        _Ani.SetFloat(AniID._Player_AK, 1);
    }


    public override void OnExit()
    {
        _Ani.SetFloat(AniID._Player_AK, 0);
    }

    public override void OnUpdate()
    {
        // While hit stun runs, OnUpdate skips both movement and firing.
        if (_受击Timer > 0)
        {
            _受击Timer -= Time.deltaTime;
            return;
        }

        if (_开火)
        {
            if (F_PlayerMove(6, false))
            {
                _Ani.Play(AniID._Player_AK_移动);
            }
            else
            {
                _Ani.Play(AniID._Player_AK_站立);
            }

            // _Timer is reset rather than carried over, so fire rate is limited by frame rate. At
            // 60 fps with a 0.03 interval, the countdown is 0.0133 after one frame and -0.0033
            // after two, giving one shot every two frames, about 30 per second.
            _Timer -= Time.deltaTime;
            if (_Timer <= 0)
            {
                F_开火();
            }
        }
        else
        {
            if (F_PlayerMove(8))
            {
                _Ani.Play(AniID._Player_AK_移动);
            }
            else
            {
                _Ani.Play(AniID._Player_AK_站立);
            }
        }
    }

    private void F_开火()
    {
        BELTELIO.BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_AK();

        var go = GameObject.Instantiate(_Mono组件._GO_枪焰, _Mono组件._Tsf_枪焰.position, Quaternion.identity);

        // Copying the player's scale makes the flash mirror with the player's facing.
        go.transform.localScale = _Mono组件.transform.localScale;


        _Timer = _Mono组件._子弹间隔CD;

        // Adds a vertical spread of up to 0.2 either way to each bullet.
        Vector2 spawnPos = _Mono组件._Tsf_子弹.position + new Vector3(0, UnityEngine.Random.Range(-0.2f, 0.2f), 0); //初始位置加随机
        var 弹道 = GameObject.Instantiate(_Mono组件._GO_子弹, spawnPos, Quaternion.identity);

        弹道.F_Init(new Vector2(_Data._朝向右边 ? 1 : -1, 0)); //向谁开枪
    }

    public override void F_重攻击Down()
    {
        // Zeroing the timer makes the first shot fire on the next update, with no wait for the
        // interval.
        _Timer = 0;
        _开火 = true;
    }

    public override void F_重攻击Up()
    {
        _开火 = false;
    }

    public override void F_轻攻击Down()
    {
        F_重攻击Down();
    }

    public override void F_轻攻击Up()
    {
        F_重攻击Up();
    }

    public override void F_装备AK()
    {
        ChangeToState(Player_StateName_Type.正常移动);
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        _Mono组件._Rb2D.drag = 5;
        _Mono._BeAttack_Pos = attackInfo.atk_Pos;
        _Mono._BeAttack_击退力度 = attackInfo.atk_击退力度;

        _Data._Curr生命 -= attackInfo.atk_生命;
        if (_Data._Curr生命 <= 0)
        {
            _Mono.ChangeToState(Player_StateName_Type.死亡);
            return;
        }

        _受击Timer = 0.22f;
        _Ani.Play(AniID._Player_受击);

        // Knockback is horizontal only, away from the attacker. For a player at x 3, an attacker
        // at x 5 and force 10, the velocity becomes (-10, 0).
        _Rb2D.velocity = new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized *
                         _Mono._BeAttack_击退力度;

        F_玩家转向(_Mono._BeAttack_Pos.x - _Mono.transform.position.x);
    }
}
