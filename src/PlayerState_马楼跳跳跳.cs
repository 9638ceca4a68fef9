/*
 * Runs a mounted auto-runner mode. The player model is hidden, the 凤翅将军 object is shown, the
 * collider is reshaped, and the body always moves right at a fixed speed under gravity. Jumps need
 * ground inside a box below the player, and their height grows with how long the button was held.
 * Every attack input maps to the same jump press and release. Landing is detected in OnUpdate to
 * switch back to the move animation, and attacks are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using BELTELIO;

/// <summary>
/// 下地狱
/// </summary>
public class PlayerState_马楼跳跳跳 : Player_StateBase
{
    /// <summary>
    /// Holding 0 s jumps 4 high and 1 s gives Lerp(4, 20, 0.5) = 12; 2 s or more gives 20, because
    /// Mathf.Lerp clamps its t.
    /// </summary>
    private float _移动速度=14, _达到最大跳跃高度时间=2, _跳跃高度=4, _最大跳跃高度=20;
    /// <summary>
    /// Applied to the y velocity each frame in F_下地狱Move.
    /// </summary>
    Vector2 _垂直速度范围 = new Vector2(-16.5f, 80);
    private float _重力=11.5f;
    
    /// <summary>
    /// Ignores triggers and the Player layer, so the player's own collider never counts as ground.
    /// </summary>
    ContactFilter2D _CF2D = new ContactFilter2D
    {
        useTriggers = false,
        useLayerMask = true,
        layerMask = ~LayerMask.GetMask("Player") // 排除玩家层
    };

    /// <summary>
    /// Reused as the OverlapBox output so each check does not allocate a new list.
    /// </summary>
    List<Collider2D> results = new List<Collider2D>();
    /// <summary>
    /// 地面检测
    /// </summary>
    private Vector2 _地面检测Box大小 = new Vector2(3.75f, 1);
    /// <summary>
    /// Recomputed from the current position on each access, 0.2 below it.
    /// </summary>
    private Vector2 _地面检测Box中心 => (Vector2)_Mono组件.transform.position + new Vector2(0, -.2f);

    private float _按下跳跃时间;
    /// <summary>
    /// 如果等于true 退出化形 需要重置Up
    /// </summary>
    public bool _退出恢复刚体设置 = false;

    bool _跳跃中=false;
    public override void OnEnter()
    {
        _Mono组件._GO_凤翅将军.F_播放移动动画();
        _Mono组件._GO_凤翅将军.F_设置背上角色装扮();
        _按下跳跃时间 = Time.time;

        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._GO_凤翅将军.gameObject.SetActive(true);
        _Mono组件._Co_自身碰撞器.enabled = true;
        _Timer = 0;
        _Mono._m开启反弹弹道 = false;
        _Rb2D.drag = 0.114514f;     //阻力
        _Rb2D.gravityScale = _重力;   //重力
        _Mono组件._SR_影子.SetAlpha(0);
        _Mono组件._Co_自身碰撞器.direction= CapsuleDirection2D.Horizontal;
        _Mono组件._Co_自身碰撞器.offset = _Mono组件._碰撞器_凤翅将军偏移;
        _Mono组件._Co_自身碰撞器.size = _Mono组件._碰撞器_凤翅将军大小;

        // Tells OnExit to restore drag 5 and gravity 0; if other code clears it, OnExit sets
        // gravity 5 instead.
        _退出恢复刚体设置 = true;

        // Starting in the jumping state makes the first ground contact replay the move animation.
        _跳跃中 = true;

        _Ani.Play(AniID._Player_站立);
    }
    public override void OnExit()
    {
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._GO_凤翅将军.gameObject.SetActive(false);
        if (_退出恢复刚体设置)
        {
            _Rb2D.drag = 5;     //阻力
            _Rb2D.gravityScale = 0;   //重力
        }
        else
        {
            _Rb2D.gravityScale = 5;
        }
    }
    
    public override void OnUpdate()
    {
        F_下地狱Move(_移动速度);
        

        if (_跳跃中)
        {
            // Landing needs a y velocity under 0.2 (falling or barely rising) plus any non-player
            // collider inside the box.
            if (_Rb2D.velocity.y < 0.2f && Physics2D.OverlapBox(_地面检测Box中心, _地面检测Box大小, 0, _CF2D, results) > 0)
            {
                _Mono组件._GO_凤翅将军.F_播放移动动画();
                _跳跃中=false;
            }
        }
        
    }
    
    /// <summary>
    /// Draws the ground box outline with Debug.DrawLine for one frame.
    /// </summary>
    private void DrawDetectionArea()
    {
        Color color = Color.blue;
        Vector2 halfSize = _地面检测Box大小 * 0.5f;
        Vector2 center = _地面检测Box中心;

        // 绘制四条边线
        Vector2 topLeft = center + new Vector2(-halfSize.x, halfSize.y);
        Vector2 topRight = center + new Vector2(halfSize.x, halfSize.y);
        Vector2 bottomLeft = center + new Vector2(-halfSize.x, -halfSize.y);
        Vector2 bottomRight = center + new Vector2(halfSize.x, -halfSize.y);

        Debug.DrawLine(topLeft, topRight, color);
        Debug.DrawLine(topRight, bottomRight, color);
        Debug.DrawLine(bottomRight, bottomLeft, color);
        Debug.DrawLine(bottomLeft, topLeft, color);
    }

    /// <summary>
    /// The direction is fixed at 1, so the x speed is always speed to the right and the result is
    /// true.
    /// </summary>
    public bool F_下地狱Move(float speed, bool can转向 = true)
    {
        // 固定向右（1=右）
        float dir = 1;
        // 计算新速度
        Vector2 velocity = new Vector2(speed * dir, _Rb2D.velocity.y);
        // 限制垂直速度在指定范围内
        velocity.y = Mathf.Clamp(velocity.y, _垂直速度范围.x, _垂直速度范围.y);

        // 应用速度
        _Rb2D.velocity = velocity;
        // 方向翻转逻辑
        if (can转向)
        {
            F_玩家转向(dir);
        }
        if (dir == 0)
        {
            return false;
        }
        return true;
    }

    public override void F_跳跃Down()
    {
        _按下跳跃时间 = Time.time;
    }
    public override void F_跳跃Up()
    {
        float 长按跳跃时间 = Time.time - _按下跳跃时间;

        // A jump happens only if the box touches ground at the moment of release; otherwise the
        // press is dropped.
        if (Physics2D.OverlapBox(_地面检测Box中心, _地面检测Box大小, 0,_CF2D,results) > 0)
        {
            _Mono组件._GO_凤翅将军.F_播放跳跃动画();
            // Hold time divided by 2 s is the Lerp factor, giving heights from 4 to 20.
            F_跳跃(Mathf.Lerp(_跳跃高度, _最大跳跃高度, 长按跳跃时间 / _达到最大跳跃高度时间));

            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_跳跃_翻滚();
            _跳跃中 = true;
        }
    }

    public override void F_特殊操作_1()
    {
        // Flags a jump so the next ground contact replays the move animation.
        _跳跃中 = true;
        Debug.LogError("特殊操作_1: 下地狱100层翻滚");
    }

    void F_跳跃(float 高度)
    {
        Vector2 velocity = _Rb2D.velocity;
        // Launch speed is sqrt(4 × height × gravityScale × mass): height 4, gravity 11.5 and mass
        // 1 give sqrt(184), about 13.6, and F_下地狱Move later clamps it to at most 80.
        velocity.y = Mathf.Sqrt(4 * 高度 * _Rb2D.gravityScale * _Rb2D.mass);
        _Rb2D.velocity = velocity;
    }

    /// <summary>
    /// Lets other code launch the mount with the same formula, without the ground check.
    /// </summary>
    public override void F_外部施加跳跃高度(float 高度)
    {
        F_跳跃(高度);
    }

    /// <summary>
    /// Every attack button acts as the jump button.
    /// </summary>
    public override void F_重攻击Down()
    {
        F_跳跃Down();
    }

    public override void F_重攻击Up()
    {
        F_跳跃Up();
    }


    public override void F_轻攻击Down()
    {
        F_跳跃Down();
    }

    public override void F_轻攻击Up()
    {
        F_跳跃Up();
    }

    /// <summary>
    /// Attacks are ignored while mounted.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        return;
    }
}
