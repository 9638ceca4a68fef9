/*
 * Runs a sliding and flipping mode. Entering gives a rightward impulse with low drag and light
 * gravity. Holding any action button in the air spins the model. Landing upright after more than
 * 160 degrees of spin adds a forward boost, but landing head-first deals 30 damage and bounces the
 * player. The camera zoom follows speed, and exit restores the rigidbody, model rotation and
 * camera size.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_划沙 : Player_StateBase
{
    private TrailRenderer _TR_拖尾;
    private TrailRenderer _TR_拖尾2;
    private int _ID_拖尾2;
    /// <summary>
    /// Delay in seconds after a press before the spin starts.
    /// </summary>
    private float _按住跳跃延时旋转 = 0.15f;
    private float _按住跳跃延时旋转Timer;
    private bool _头着地回正中;
    private float _头着地回正中Timer;
    private Vector3 _头着地回正中StartAng;
    private bool _完成后空翻;
    /// <summary>
    /// Net spin in degrees since the last press or landing. Spinning adds to it and alignment moves
    /// it either way.
    /// </summary>
    private float _旋转角度 = 0;
    private bool _开启按住跳;


    public override void OnEnter()
    {
        _TR_拖尾 = _Mono组件._GO_拖尾.GetComponent<TrailRenderer>();
        _TR_拖尾2 = _Mono组件._GO_拖尾2.GetComponent<TrailRenderer>();
        _Mono组件._Rb2D.drag = 0.018f;
        _Mono组件._Rb2D.AddForce(Vector2.right * 50f, ForceMode2D.Impulse);
        _Mono组件._Rb2D.gravityScale = 1.25f;
        _开启按住跳 = false;
        _Mono组件._GO_拖尾.SetActive(true);
        _Mono组件._GO_拖尾2.SetActive(true);
        _Ani.Play(AniID._Player_滑行_金箍棒);

        _TR_拖尾.emitting = true;
        _TR_拖尾2.emitting = false;

        // The returned id is kept so the boost below can pass it back when it schedules the trail
        // to stop again.
        _ID_拖尾2 = BELTELIO_TimerManager.Instance.AddTimer(_Mono组件._GO_拖尾2, 0.1f, () => { _TR_拖尾2.emitting = false; });

        _按住跳跃延时旋转Timer = _按住跳跃延时旋转;

        _头着地回正中 = false;

        _完成后空翻 = false;
        _旋转角度 = 0;
    }

    public override void OnExit()
    {
        _Mono组件._Rb2D.drag = 5;
        _Mono组件._Rb2D.gravityScale = 0;

        _Mono组件._GO_拖尾.SetActive(false);
        _Mono组件._SR_Model.transform.localRotation = Quaternion.Euler(0, 0, 0);
        _Mono组件._SR_影子.transform.localPosition = new Vector3(0.08f, 0);
        Camera.main.DOOrthoSize(Launcher._镜头默认大小, 0.75f);
    }

    public override void OnUpdate()
    {
        // The camera target is two thirds of speed, clamped between the default size and 25. At
        // speed 30, for example, the camera eases toward 20.
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,
            Mathf.Clamp(_Mono组件._Rb2D.velocity.magnitude / 3 * 2, Launcher._镜头默认大小, 25), Time.deltaTime * 5);
        //检测落地
        Vector2 normal = Vector2.up;
        // Without a ground hit this stays at 1, which counts as airborne because it is above 0.5.
        float groundDistance = 1;

        // The ray only checks layer 0, and its hit point places the shadow on the ground below.
        var hit = Physics2D.Raycast(_Mono组件.transform.position, Vector2.down, Mathf.Infinity, 1 << 0);
        if (hit)
        {
            _Mono组件._SR_影子.transform.position = hit.point;
            normal = hit.normal;
            groundDistance = Vector2.Distance(_Mono组件.transform.position, hit.point);
        }


        //头着地回正中
        if (_头着地回正中)
        {
            _头着地回正中Timer += Time.deltaTime * 1.8f;
            _Mono组件._SR_Model.transform.eulerAngles =
                Vector3.Lerp(_头着地回正中StartAng, Vector3.zero, _头着地回正中Timer);
            if (Mathf.Abs(_Mono组件._SR_Model.transform.eulerAngles.z) <= 10)
            {
                _头着地回正中 = false;
            }

            return;
        }

        if (_开启按住跳 && groundDistance > 0.5f)
        {
            if (_按住跳跃延时旋转Timer > 0)
            {
                _按住跳跃延时旋转Timer -= Time.deltaTime;
            }
            else
            {
                // Spins at 140 degrees per second. Holding for 1.5 seconds in the air, for
                // example, gives 0.15 of delay and then 1.35 times 140, which is 189 degrees and
                // enough for the boost.
                var num = (Time.deltaTime * 140);
                _旋转角度 += num;
                _Mono组件._SR_Model.transform.Rotate(new Vector3(0, 0, 1), num);
            }
        }
        else
        {
            if (groundDistance < 0.5f)
            {
                var dot = Vector2.Dot(_Mono组件._SR_Model.transform.up, normal);
                //头着地
                if (dot < 0.3f)
                {
                    _头着地回正中 = true;
                    _Mono组件._Rb2D.velocity = Vector2.zero;
                    _Mono组件._Rb2D.AddForce(new Vector2(10, 40f), ForceMode2D.Impulse);
                    _头着地回正中StartAng = _Mono组件._SR_Model.transform.eulerAngles;
                    _头着地回正中Timer = 0f;
                    _Data._Curr生命 -= 30;
                    _Mono._BeAttack_Pos = Vector2.down;
                    _Mono._BeAttack_击退力度 = 5;
                    if (_Data._Curr生命 <= 0)
                    {
                        _Mono.ChangeToState(Player_StateName_Type.死亡);
                        EventArgs_Player_死亡.Trigger();
                    }

                    return;
                }
                // 顺利落地

                if (_旋转角度 > 160)
                {
                    _旋转角度 = 0;
                    // The boost pushes along the player transform's right, not the tilted model's
                    // right.
                    _Mono组件._Rb2D.AddForce(_Mono.transform.right * 100, ForceMode2D.Impulse);
                    BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_跳跃加速();
                    BELTELIO_TimerManager.Instance.AddTimer(_Mono组件._GO_拖尾2
                        , _ID_拖尾2
                        , 1.18f, () => { _TR_拖尾2.emitting = false; });
                    _TR_拖尾2.emitting = true;
                }
                else
                {
                    _旋转角度 = 0;
                }
            }


            //调整角色朝向 : 当前Model与collider2DNormal朝向对齐
            var dot_ = Vector2.Dot(_Mono组件._SR_Model.transform.right, normal);
            var num = Time.deltaTime * 60;
            if (dot_ > 0.05f)
            {
                _旋转角度 -= num;
                _Mono组件._SR_Model.transform.Rotate(new Vector3(0, 0, 1), -num);
            }
            else if (dot_ < -0.05f)
            {
                _旋转角度 += num;
                _Mono组件._SR_Model.transform.Rotate(new Vector3(0, 0, 1), num);
            }
        }

        // The main trail shows only while the model faces right and is tilted less than about 53
        // degrees.
        if (_Mono组件._SR_Model.transform.right.x > 0 && Mathf.Abs(_Mono组件._SR_Model.transform.right.y) < 0.8f)
        {
            _TR_拖尾.emitting = true;
        }
        else
        {
            _TR_拖尾.emitting = false;
        }
    }

    public override void F_跳跃Down()
    {
        F_Down();
    }

    public override void F_跳跃Up()
    {
        F_Up();
    }


    public override void F_轻攻击Down()
    {
        F_Down();
    }

    public override void F_轻攻击Up()
    {
        F_Up();
    }

    public override void F_重攻击Down()
    {
        F_Down();
    }

    public override void F_重攻击Up()
    {
        F_Up();
    }

    /// <summary>
    /// Jump, light and heavy attack all lead here. The 0.5 overlap on layer mask 1 decides whether
    /// the press also gives a jump impulse, which has a larger push when x speed is under 10.
    /// </summary>
    public void F_Down()
    {
        _旋转角度 = 0;

        var hit = Physics2D.OverlapCircle(_Mono组件.transform.position, 0.5f, 1);
        if (hit)
        {
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_跳跃_翻滚();
            if (_Mono组件._Rb2D.velocity.x < 10f)
                _Mono组件._Rb2D.AddForce(new Vector2(80, 60), ForceMode2D.Impulse);
            else
                _Mono组件._Rb2D.AddForce(new Vector2(20, 60), ForceMode2D.Impulse);
        }

        _按住跳跃延时旋转Timer = _按住跳跃延时旋转;
        _开启按住跳 = true;
    }

    public void F_Up()
    {
        _开启按住跳 = false;
    }

    /// <summary>
    /// Hits bypass any hit state: the player is thrown away from the attacker with an impulse of
    /// 40, and reaching zero life fires the death event.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        _Data._Curr生命 -= attackInfo.atk_生命;
        _旋转角度 = 0;
        _Mono._BeAttack_Pos = attackInfo.atk_Pos;
        _Mono._BeAttack_击退力度 = attackInfo.atk_击退力度;

        if (_Data._Curr生命 > 0)
        {
            var hitDir = ((Vector2)_Mono组件.transform.position - attackInfo.atk_Pos).normalized;
            _Mono组件._Rb2D.velocity = Vector2.zero;
            _Mono组件._Rb2D.AddForce(hitDir * 40, ForceMode2D.Impulse);
        }
        else
        {
            _Mono.ChangeToState(Player_StateName_Type.死亡);
            EventArgs_Player_死亡.Trigger();
        }
    }
}
