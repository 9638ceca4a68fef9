/*
 * Runs a side-on platforming mode with real gravity. Entering swaps the capsule collider to the
 * tall 下地狱 preset, sets gravity 11.5 and allows two jumps. Every frame, horizontal input drives
 * velocity and the animation is chosen from the jump flag. A small ground overlap test under the
 * player refills the jumps. Exit restores the rigidbody according to _退出恢复刚体设置.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class PlayerState_下地狱100层 : Player_StateBase
{
    /// <summary>
    /// 给角色控制器的凤凰将军用的
    /// </summary>
    public bool _退出恢复刚体设置;

    #region 跳跃相关

    private float _跳跃高度 = 4f; // 跳跃高度
    /// <summary>
    /// Bounds for vertical speed, clamped in F_下地狱Move. Falling is capped at 16.5.
    /// </summary>
    private Vector2 _垂直速度范围 = new Vector2(-16.5f, 80.0f);
    private float _重力 = 11.5f;

    /// <summary>
    /// The ground test ignores trigger colliders and anything on the Player layer, so the player's
    /// own collider does not count as ground.
    /// </summary>
    ContactFilter2D _CF2D = new ContactFilter2D
    {
        useTriggers = false,
        useLayerMask = true,
        layerMask = ~LayerMask.GetMask("Player")
    };

    List<Collider2D> results = new List<Collider2D>();
    int _Curr跳跃次数 = 2;
    int _最大跳跃次数 = 2;
    private bool _跳跃中;

    #endregion

    public override void OnEnter()
    {
        _Data._Mono组件._Co_自身碰撞器.enabled = true;
        _Data._下地狱100层_可以跳跃 = true;

        _Timer = 0;
        _Mono._m开启反弹弹道 = false;


        _Rb2D.drag = 0.114514f;
        _Rb2D.gravityScale = _重力;

        _Mono组件._SR_影子.SetAlpha(0);
        _Mono组件._Co_自身碰撞器.direction = CapsuleDirection2D.Vertical;
        _Mono组件._Co_自身碰撞器.offset = _Mono组件._碰撞器_下地狱偏移;
        _Mono组件._Co_自身碰撞器.size = _Mono组件._碰撞器_下地狱大小;

        _退出恢复刚体设置 = true;

        _Curr跳跃次数 = _最大跳跃次数;
        // Starting as airborne makes the first ground contact in OnUpdate switch from the roll to
        // the run or stand animation.
        _跳跃中 = true;
    }

    public override void OnExit()
    {
        if (_退出恢复刚体设置)
        {
            _Rb2D.drag = 5;
            _Rb2D.gravityScale = 0;
        }
        else
        {
            _Rb2D.gravityScale = 5;
        }
    }

    public override void OnUpdate()
    {
        var move = F_下地狱Move(12f);
        if (_跳跃中)
        {
            _Ani.Play(AniID._Player_翻滚);
        }
        else
        {
            if (move)
            {
                _Ani.Play(AniID._Player_跑步);
            }
            else
            {
                _Ani.Play(AniID._Player_站立);
            }
        }

        //落地重置跳跃次数
        if (_跳跃中 && _Rb2D.velocity.y < 0.2f)
        {
            var hitCount = Physics2D.OverlapCircle(_Mono组件.transform.position, 0.25f, _CF2D, results);
            if (hitCount > 0)
            {
                _Curr跳跃次数 = _最大跳跃次数;
                _跳跃中 = false;
            }
        }
    }

    private void DrawDebugCircle(Vector2 center, float radius, Color color)
    {
        float segmentAngle = 360.0f / 36;
        Vector2 prevPoint = center + new Vector2(radius, 0);

        for (int i = 1; i <= 36; i++)
        {
            float angle = segmentAngle * i;
            Vector2 currentPoint = center + new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad) * radius,
                Mathf.Sin(angle * Mathf.Deg2Rad) * radius);
            Debug.DrawLine(prevPoint, currentPoint, color, Time.deltaTime);
            prevPoint = currentPoint;
        }
    }


    /// <summary>
    /// Sets x velocity to speed times clamped horizontal input and keeps y, within the vertical
    /// range. For example, speed 12 and input 0.5 give x 6. Returns whether there was any input.
    /// </summary>
    public bool F_下地狱Move(float speed, bool can转向 = true)
    {
        var vert = Mathf.Clamp(MyInputManager.Horizontal, -1f, 1f);
        Vector2 velocity = new Vector2(speed * vert, _Rb2D.velocity.y);
        velocity.y = Mathf.Clamp(velocity.y, _垂直速度范围.x, _垂直速度范围.y);
        _Rb2D.velocity = velocity;
        if (can转向)
        {
            F_玩家转向(vert);
        }

        if (vert == 0)
        {
            return false;
        }

        return true;
    }

    public override void F_跳跃Down()
    {
        //落地重置跳跃次数
        if (_Curr跳跃次数 <= 0 && _Rb2D.velocity.y < 0.2f)
        {
            var hitCount = Physics2D.OverlapCircle(_Mono组件.transform.position, 0.25f, _CF2D, results);
            if (hitCount > 0)
            {
                _Curr跳跃次数 = _最大跳跃次数;
                _跳跃中 = false;
            }
        }

        if (_Curr跳跃次数 > 0)
        {
            // A jump is spent even when _下地狱100层_可以跳跃 blocks the actual jump.
            _Curr跳跃次数--;
            if (_Data._下地狱100层_可以跳跃)
            {
                F_跳跃(_跳跃高度);
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_跳跃_翻滚();
                _跳跃中 = true;
            }
        }
    }

    /// <summary>
    /// 下地狱是翻滚
    /// </summary>
    public override void F_特殊操作_1()
    {
        _跳跃中 = true;
        Debug.LogError("特殊操作_1: 下地狱100层翻滚");
    }

    private void F_跳跃(float 高度)
    {
        Vector2 velocity = _Rb2D.velocity;

        // Sets the takeoff speed directly instead of adding to the current one. With height 4,
        // gravity scale 11.5 and mass 1, this gives sqrt(184), about 13.6.
        velocity.y = Mathf.Sqrt(4f * 高度 * _Rb2D.gravityScale * _Rb2D.mass);
        _Rb2D.velocity = velocity;
    }

    public override void F_外部施加跳跃高度(float 高度)
    {
        F_跳跃(高度);
    }

    public override void F_重攻击Down()
    {
        _Timer = 0;
    }

    public override void F_重攻击Up()
    {
    }

    public override void F_轻攻击Down()
    {
        F_重攻击Down();
    }

    public override void F_轻攻击Up()
    {
        F_重攻击Up();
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

        // If a flash is already running it is stopped first, so only one coroutine ever writes the
        // model color.
        if (_Cor_受击变色 != null)
            _Mono组件.StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = _Mono组件.StartCoroutine(Cor_受击变色());
    }

    protected Coroutine _Cor_受击变色;

    /// <summary>
    /// Tints the model red for 0.15 seconds, then restores white and clears the handle.
    /// </summary>
    protected IEnumerator Cor_受击变色()
    {
        _Data._Mono组件._SR_Model.color = new Color(1, 0.5f, 0.5f);

        yield return new WaitForSeconds(0.15f);

        _Data._Mono组件._SR_Model.color = new Color(1, 1, 1);

        _Cor_受击变色 = null;
    }
}
