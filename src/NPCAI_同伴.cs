/*
 * Base class for companion NPCs. During Awake, subclasses register their states in F_添加状态, and
 * Update drives the state machine only while _能活动 is true. It passes incoming attacks to the
 * current state and provides movement and facing helpers for the states. It teleports the
 * companion back to the player after repeated wall hits. A special-scene event clears chase
 * targets and then, through a timer, either sends the companion to death or brings it back beside
 * the player.
 */
using System.Collections;
using DG.Tweening;
using BELTELIO;
using UnityEngine;


public abstract class NPCAI_同伴 : MonoBehaviour, IBeAttack
{
    public bool _无敌_免疫攻击;
    // 自动走路的时候离玩家的距离
    public float _跟随距离 = 2;
    // 站立的时候离玩家的距离
    public float _站立跟随距离 = 4;
    public float _移动速度 = 10;
    // 跟随位置生成随机偏移的范围
    public Vector2 _跟随位置偏移 = new Vector2(0.75f, 1.5f);
    [HideInInspector]
    public EnemyMono组件 _Mono组件;
    [HideInInspector]
    public bool _Is虚幻;
    [HideInInspector]
    public float _攻击力;
    [HideInInspector]
    public bool _朝向右边 = true;
    [HideInInspector]
    public Vector2 _Dir;
    // 受伤时红色闪烁
    public bool _受伤闪红 = true;
    public BELTELIO_FSM<EnemyStateName_Type, NPCState_同伴> _FSM;
    protected bool _已经进入初始化;
    protected int _m连续移动撞墙次数;
    /// <summary>
    /// Set while a special scene is entered. F_To正常移动 refuses to return to standing while it is
    /// true, and player respawn clears it.
    /// </summary>
    protected bool _TO_死亡;
    protected abstract void F_添加状态();

    public int _阵营
    {
        // The side is fixed at 1; the setter only logs an error.
        get => 1;
        set { Debug.LogError("WTF??????"); }
    }

    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }

    public int _连续移动撞墙次数
    {
        get
        {
            return _m连续移动撞墙次数;
        }
        set
        {
            // On the fifth consecutive count, the counter resets and the companion is sent to
            // standing. Only then is it marked 虚幻, which would otherwise block ChangeState. It
            // fades out over 0.75 s, moves to the player's position, and fades back in over 0.5 s;
            // ChangeState and _能活动 stay blocked until the fade-out completes.
            _m连续移动撞墙次数 = value;
            if (_m连续移动撞墙次数 >= 5)
            {
                _m连续移动撞墙次数 = 0;
                ChangeState(EnemyStateName_Type.站立);
                _Is虚幻 = true;
                _Mono组件._SR_Model.DOFade(0, 0.75f).OnComplete(() =>
                {
                    _Is虚幻 = false;
                    transform.position = GameManager.Instance._PC.transform.position;
                    _Mono组件._SR_Model.DOFade(1, 0.5f);
                });
                Debug.LogError("撞墙多次，刷新回玩家位置");
            }
        }
    }

    public void BeAttack(AttackInfo attackInfo)
    {
        if (_无敌_免疫攻击)
            return;

        if (_FSM.currStateName == EnemyStateName_Type.死亡)
        {
            return;
        }
        _FSM.currState.BeAttack(attackInfo);
    }

    public Coroutine _Cor_受击变色;
    /// <summary>
    /// Tints the model pink for 0.15 s, then restores white. The stored coroutine field is reset to
    /// null when the flash ends.
    /// </summary>
    public IEnumerator Cor_受击变色()
    {
        if (!_受伤闪红)
        {
            yield break;
        }
        _Mono组件._SR_Model.color = new Color(1, 0.5f, 0.5f);
        yield return new WaitForSeconds(0.15f);
        _Mono组件._SR_Model.color = new Color(1, 1, 1);
        _Cor_受击变色 = null;
    }

    public virtual bool _视野范围有敌人
    {
        get
        {
            return _Mono组件._视野范围._范围内发现敌人 || _Mono组件._攻击范围._范围内发现敌人;
        }
    }

    public virtual bool _攻击范围有敌人
    {
        get
        {
            return _Mono组件._攻击范围._范围内发现敌人;
        }
    }

    public virtual Vector3 _Pos_追击目标位置
    {
        get
        {
            return _Mono组件._视野范围._目标位置;
        }
    }

    public void F_强制清空追击()
    {
        _Mono组件._视野范围.Clear();
        _Mono组件._攻击范围.Clear();
    }

    /// <summary>
    /// The state machine has to exist before F_添加状态 lets the subclass register its states into it.
    /// </summary>
    private void Awake()
    {
        _Mono组件 = GetComponent<EnemyMono组件>();
        _攻击力 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Player.八戒攻击力;
        _Is虚幻 = false;
        _FSM = new BELTELIO_FSM<EnemyStateName_Type, NPCState_同伴>();
        _TO_死亡 = false;
        _朝向右边 = transform.localScale.x > 0;
        F_添加状态();
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_特殊场景._EventID, F_特殊场景);
    }

    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_特殊场景._EventID, F_特殊场景);
    }

    public virtual void F_EventArgs_Player重生(BELTELIO_EventArgs args)
    {
        F_强制清空追击();
        _TO_死亡 = false;
    }

    public void F_仅强制切换到站立状态()
    {
        F_强制清空追击();
        ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 切换场景的时候玩家重生在这个点位,需要在附近重生一个，所以需要随机产生坐标
    /// </summary>
    public void F_切换场景_PlayerTo正常移动(BELTELIO_EventArgs args)
    {
        F_强制清空追击();
        // A random radius within _跟随位置偏移 is multiplied by a point inside the unit circle, and y is
        // then halved, which flattens the area into an ellipse. Example: radius 1.0 and point
        // (0.3, 0.8) give an offset of (0.3, 0.4).
        Vector2 rounPos = UnityEngine.Random.Range(_跟随位置偏移.x, _跟随位置偏移.y) * UnityEngine.Random.insideUnitCircle;
        rounPos.y *= 0.5f;
        transform.position = (Vector2)GameManager.Instance._PC.transform.position + rounPos;
        ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 仅禁用追击和攻击敌人，不切换状态
    /// </summary>
    public void F_特殊场景(BELTELIO_EventArgs args)
    {
        var _args = args as EventArgs_特殊场景;
        F_强制清空追击();
        // On entry, the callback sets _TO_死亡 and moves the state machine straight to death,
        // bypassing ChangeState's 虚幻 check. On exit, only the 紫蛛儿 scene brings the companion back
        // beside the player.
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(gameObject, 5, () =>
        {
            _TO_死亡 = _args._是进入;
            if (_args._是进入)
            {
                if (_args._特殊场景 == EventArgs_特殊场景.Type_EventArgs_特殊场景.All || _args._特殊场景 == EventArgs_特殊场景.Type_EventArgs_特殊场景.紫蛛儿)
                {
                    // Smoke must spawn before the switch to death, because F_生成烟雾特效 does nothing
                    // while in the death state.
                    F_生成烟雾特效();
                }
                _FSM.ChangeState(EnemyStateName_Type.死亡);
            }
            else
            {
                if (_args._特殊场景 == EventArgs_特殊场景.Type_EventArgs_特殊场景.紫蛛儿)
                {
                    F_切换场景_PlayerTo正常移动(null);
                    F_生成烟雾特效();
                }
            }
        }, 0, BELTELIO_UpdateTimeMode.帧计算, 1);
    }

    public void F_生成烟雾特效()
    {
        // No smoke while dead, so callers spawn it before entering death.
        if (_FSM.currStateName == EnemyStateName_Type.死亡)
            return;
        Instantiate(_Mono组件._烟雾_Prefab, _Mono组件._Tsf_烟雾.position, Quaternion.identity);
    }

    public void F_To正常移动()
    {
        if (!_TO_死亡)
            ChangeState(EnemyStateName_Type.站立);
    }

    public virtual void ChangeState(EnemyStateName_Type state)
    {
        if (_Is虚幻)
        {
            return;
        }
        _FSM.ChangeState(state);
    }

    public virtual bool _能活动
    {
        get
        {
            if (_Is虚幻)
            {
                return false;
            }

            if (!GameManager._CanPlay)
            {
                return false;
            }
            return true;
        }
    }

    protected virtual void Update()
    {
        if (!_能活动)
            return;
        _FSM.OnUpdate();
    }


    /// <summary>
    /// 限制速度的移动（会自动转向）
    /// </summary>
    /// <param name="dir">x大于0转向右边，小于0转向左边</param>
    /// <returns>不用->false，会动->true</returns>
    public bool F_PlayerMove(Vector2 dir, float speed, bool can转向 = true)
    {
        _Dir = dir;
        // With a factor of deltaTime*20, at 60 fps about a third of the gap to speed*dir is closed
        // each frame. The return value reflects only whether dir is non-zero, not the current
        // velocity.
        _Mono组件._Rb2D.velocity = Vector2.Lerp(_Mono组件._Rb2D.velocity, speed * _Dir, Time.deltaTime * 20f);
        if (can转向)
        {
            F_玩家转向(dir.x);
        }
        if (dir.x == 0 && dir.y == 0)
        {
            return false;
        }
        return true;
    }

    public void F_玩家转向(float x)
    {
        // The ±0.01 dead zone stops tiny x values from flipping the sprite. A flip writes scale
        // (±1, 1, 1) and overwrites any other scale.
        if (x > 0.01f && !_朝向右边)
        {
            _朝向右边 = true;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (x < -0.01f && _朝向右边)
        {
            _朝向右边 = false;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
}
