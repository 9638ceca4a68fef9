/*
 * Rowing-minigame state driven by tap rate. Each light or heavy attack press queues Time.time,
 * timestamps older than _点击窗口 are dropped every frame, and taps per second over the window map
 * linearly onto forward speed between -5 and 20. On entry the model is hidden, the boat shown and
 * the collider reshaped. The first 3 s run at a fixed speed of 13, and an entry dialogue fires
 * after 2.26 s unless F_判断对话 returned true. Vertical input steers, and damage either flashes the
 * model or switches to 死亡.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using BELTELIO;

public class PlayerState_马楼划龙舟 : Player_StateBase
{
    public PlayerState_马楼划龙舟() { }

    // 马楼前进的速度
    float _移动速度X_最小 = -5f;
    float _移动速度X_最大 = 20f;
    float _移动速度X_初始 = 13f;

    readonly float _Time_入场保持一段时间高速 = 3f;
    readonly float _Time_入场延迟对话 = 2.26f;
    float _Timer_入场延迟对话 = 2.26f;

    float _Timer_入场保持一段时间高速;

    bool _已触发入场对话;
    Queue<float> _List_时间戳;

    // 下地狱监测点击速度的参数
    float _点击窗口 = 3.2f;              // 点击的有效窗口 秒
    int _最小速度点击量_每秒 = 3;  // 最小速度阈值
    int _最大速度点击量_每秒 = 14;  // 最大速度阈值

    // 上下移动的速度
    float _移动速度Y = 5f;

    /// <summary> 马楼系统会监听这个方法 </summary>
    public void F_马楼划龙舟_发生撞击()
    {
        // Emptying the queue drops the rate to zero, so once the entry boost is over, speed falls
        // to _移动速度X_最小 and the boat animation stops.
        _List_时间戳.Clear();
    }

    protected Coroutine _Cor_受击变色;

    #region 基本状态逻辑
    public override void OnEnter()
    {
        _已触发入场对话 = MyDataManager._I.F_判断对话((int)Enum_对话.进入老猴子划船小游戏);
        _Timer_入场延迟对话 = _Time_入场延迟对话;

        _Mono组件._GO_老猴子换船.F_设置背上角色装扮();

        _Mono组件._SR_Model.SetAlpha(0);
        _Mono组件._GO_老猴子换船.gameObject.SetActive(true);
        _Mono组件._Co_自身碰撞器.enabled = true;

        _Timer = 0f;
        _Mono._m开启反弹弹道 = false;

        _Mono组件._SR_影子.SetAlpha(0);
        _Mono组件._Co_自身碰撞器.direction = CapsuleDirection2D.Horizontal;
        _Mono组件._Co_自身碰撞器.offset = _Mono组件._碰撞器_老猴子划船偏移;
        _Mono组件._Co_自身碰撞器.size = _Mono组件._碰撞器_老猴子划船大小;

        _Timer_入场保持一段时间高速 = _Time_入场保持一段时间高速;

        _Ani.Play(AniID._Player_站立);

        // The queue is rebuilt on each entry, so taps from an earlier run never count.
        _List_时间戳 = new Queue<float>();
    }

    public override void OnExit()
    {
        _Mono组件._SR_Model.SetAlpha(1);
        _Mono组件._GO_老猴子换船.gameObject.SetActive(false);
    }

    // 保留窗口内的点击时间戳 这个窗口越短 需要点越多
    void F_清理时间戳()
    {
        // Peek and Dequeue throw on an empty Queue, which is why there is a check before the loop
        // and another after each removal.
        if (_List_时间戳.Count == 0)
            return;

        float now = Time.time;
        float cutoff = now - _点击窗口;      // ★ 只保留最近 k 秒

        while (_List_时间戳.Peek() < cutoff)
        {
            _List_时间戳.Dequeue();

            if (_List_时间戳.Count == 0) 
                break;
        }
    }

    public override void OnUpdate()
    {
        if(!_已触发入场对话)
        {
            if (_Timer_入场延迟对话 > 0)
                _Timer_入场延迟对话 -= Time.deltaTime;
            else
            {
                _已触发入场对话 = true;
                UIManager._I.F_触发对话(Enum_对话.进入老猴子划船小游戏, null);
            }
        }

        // 前0.x秒不受控 保持高速 然后再受控
        if (_Timer_入场保持一段时间高速 > 0)
        {
            _Timer_入场保持一段时间高速 -= Time.deltaTime;

            F_下地狱Move(_移动速度X_初始);
            _Mono组件._GO_老猴子换船._Ani.SetFloat(AniID._Player_划船速度, 1.5f);
        }
        else
        {
            // On PC, 24 taps in the window give 24 / 3.2 = 7.5 per second, so t = (7.5 − 3) / 11 ≈
            // 0.41 and speed ≈ −5 + 25 × 0.41 ≈ 5.2. On other platforms each tap counts as 1.8.
            // Below 3 per second, speed is pinned at −5.
            float t = Mathf.InverseLerp(_最小速度点击量_每秒, _最大速度点击量_每秒, _List_时间戳.Count * (Launcher._PCUI ? 1f : 1.8f) / _点击窗口);
            // Starts from -1 rather than the minimum threshold, so even slow tapping animates.
            // With no taps, the next check forces zero, where the formula alone would give 1/15.
            float speedRate动画 = Mathf.InverseLerp(-1, _最大速度点击量_每秒, _List_时间戳.Count * (Launcher._PCUI ? 1f : 1.8f) / _点击窗口);

            if (_List_时间戳.Count <= 0)
                speedRate动画 = 0f;

            _Mono组件._GO_老猴子换船._Ani.SetFloat(AniID._Player_划船速度, Mathf.Lerp(0f, 2.6f,speedRate动画));
            
            F_下地狱Move(Mathf.Lerp(_移动速度X_最小, _移动速度X_最大, t));
        }

        F_清理时间戳();
    }

    public bool F_下地狱Move(float speed, bool can转向 = true)
    {
        int xDir = 1;
        float yinput = MyInputManager.Vertical;

        // The horizontal direction is fixed at 1, so only a negative speed moves the boat
        // backward.
        float vy = yinput * _移动速度Y; 
        Vector2 vel = new Vector2(speed * xDir, vy);
        _Rb2D.velocity = vel;

        if (can转向)
            F_玩家转向(xDir);

        if (xDir == 0)
            return false;
        return true;
    }

    #endregion

    #region 输入 -- 记点击
    public override void F_重攻击Down()
    {
        _List_时间戳.Enqueue(Time.time);
    }

    public override void F_轻攻击Down()
    {
        F_重攻击Down();
    }
    #endregion

    #region 受击 ----

    public override void BeAttack(AttackInfo attackInfo)
    {
        _Mono组件._Rb2D.drag = 5f;
        _Mono._BeAttack_Pos = attackInfo.atk_Pos;
        _Mono._BeAttack_击退力度 = attackInfo.atk_击退力度;
        // 受到伤害
        _Data._Curr生命 -= attackInfo.atk_生命;
        // Lethal damage switches to 死亡 and returns before the flash starts.
        if (_Data._Curr生命 <= 0)
        {
            _Mono.ChangeToState(Player_StateName_Type.死亡);
            return;
        }

        // A running flash is stopped first so that its delayed reset to white can't cut a new
        // flash short.
        if (_Cor_受击变色 != null)
            _Mono组件.StopCoroutine(_Cor_受击变色);

        _Cor_受击变色 = _Mono组件.StartCoroutine(Cor_受击变色());
    }

    protected IEnumerator Cor_受击变色()
    {
        _Data._Mono组件._SR_Model.color = new Color(1, 0.5f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        _Data._Mono组件._SR_Model.color = Color.white;
        _Cor_受击变色 = null;
    }

    #endregion
}
