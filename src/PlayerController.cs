/*
 * Drives the player character as a Unity component that owns a state machine of player states and
 * a lazily built Player_StateData that every state shares. Start runs Init once, which builds and
 * sets up the data and registers each state, then subscribes to map-change and return-home events
 * that send the player back to 正常移动. Key handlers registered on MyInputManager check _能否操作 and
 * forward to the current state, while scripted scenes call the public F_ methods to switch states
 * directly. Incoming hits pass through BeAttack's filters before reaching the data or the current
 * state, and Update ticks the hit-protection and combo timers before updating the machine and the
 * data.
 */
using DG.Tweening;
using UnityEngine;
using BELTELIO;
using UnityEngine.Events;

public class PlayerController : MonoBehaviour, IBeAttack
{
    public bool _m开启反弹弹道;
    public bool _Is_正常移动 => _FSM.currStateName == Player_StateName_Type.正常移动;
    /// <summary>
    /// Length in seconds of the window after an accepted hit during which further non-ranged hits
    /// are ignored; BeAttack restarts _受击保护timer from this value.
    /// </summary>
    float _受击保护时间 = 0.25f;
    float _受击保护timer;
    /// <summary>
    /// Filled in F_初始化状态, where each state receives the same _Data instance.
    /// </summary>
    public BELTELIO_FSM<Player_StateName_Type, Player_StateBase> _FSM = new BELTELIO_FSM<Player_StateName_Type, Player_StateBase>();
    public bool _首次更新Data = true;
    [SerializeField] Player_StateData _mData;
    public Player_StateData _Data
    {
        get
        {
            // While _首次更新Data holds its initial true, the first read discards any serialized
            // _mData and builds a fresh object bound to this controller; after that it is rebuilt
            // only if _mData becomes null. Setting the public flag back to true forces a rebuild
            // on the next read.
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mData = new(this);
            }
            return _mData;
        }
    }

    public bool _可以被敌人发现 => _Data._可以被敌人发现;

    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }

    public bool _开启反弹弹道 => _m开启反弹弹道;
    /// <summary>
    /// Always reports faction 1; an assignment has no effect beyond logging an error.
    /// </summary>
    public int _阵营 { get => 1; set => Debug.LogError("WTF??????"); }

    public bool _静止玩家;

    /// <summary>
    /// Filters a hit in order: immunity zeroes its damage but lets it continue, then it is dropped
    /// if the player can't act, if a ground attack meets an airborne player, or if a non-ranged hit
    /// lands inside the protection window. Forced hits go straight to _Data.BeAttack; all others go
    /// to the current state to react.
    /// </summary>
    public void BeAttack(AttackInfo attackInfo)
    {
        if (GameManager._免疫伤害)
        {
            attackInfo.atk_生命 = 0;
        }
        if (!_能否操作)
        {
            return;
        }
        if (attackInfo.atk_Is地面 && _Data._Is腾空)
        {
            return;
        }
        if (_受击保护timer > 0 && !attackInfo.atk_Is远程)
        {
            return;
        }
        // Restarted by every hit that passes the filters, so a ranged hit during protection also
        // extends the window against melee hits.
        _受击保护timer = _受击保护时间;
        if (attackInfo.atk_强制受击)
        {
            _Data.BeAttack(attackInfo);
            return;
        }
        _FSM.currState.BeAttack(attackInfo);
    }

    /// <summary>
    /// False while the game can't be played, is paused, the player is dead or _静止玩家 is set; input
    /// handlers, BeAttack and most of Update are gated on it.
    /// </summary>
    private bool _能否操作
    {
        get
        {
            if (!GameManager._CanPlay || _Data._Is死亡 || GameManager._暂停游戏 || _静止玩家)
            {
                return false;
            }
            return true;
        }
    }

    bool _已经进入初始化;
    public Player_StateName_Type _当前状态;

    /// <summary>
    /// Runs at most once: a second call logs and returns null, which Start's Unity object check
    /// treats as false, so GameManager._PC is assigned only on the first call. The data's
    /// components, attributes and events are set up before the states are created, since each
    /// state's Init receives that _Data.
    /// </summary>
    public PlayerController Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log($"玩家>>已经初始化！");
            return null;
        }
        Debug.Log("初始化玩家>>>");
        _已经进入初始化 = true;
        // Discarded read whose only purpose is to trigger the lazy construction in the _Data
        // getter.
        _ = _Data;
        _Data.F_初始化组件();
        _Data.F_初始化属性(false);
        _Data.F_触发所有事件();

        F_初始化状态();
        Debug.Log("<<<初始化玩家结束");
        return this;
    }

    void Start()
    {
        if (Init())
        {
            GameManager.Instance._PC = this;
        }
        // Both events route to F_切换场景_PlayerTo正常移动.
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_切换场景_PlayerTo正常移动);
        BELTELIO_EventManager.Instance.Subscribe(EventArgs_回到主页._EventID, F_切换场景_PlayerTo正常移动);
        // Mirrors each new state name into the public _当前状态 field.
        _FSM.OnStateChange += (a, b) => { _当前状态 = b; };
    }

    /// <summary>
    /// Ignored while dead or in the AK state; otherwise the data events are re-fired and _强制退出化形 is
    /// set before the switch to 正常移动 happens.
    /// </summary>
    public void F_切换场景_PlayerTo正常移动(BELTELIO_EventArgs args)
    {
        if (_Data._Is死亡)
        {
            return;
        }

        if (_FSM?.currStateName == Player_StateName_Type.AK)
        {
            return;
        }
        _Data.F_触发所有事件();
        _Data._强制退出化形 = true;
        ChangeToState(Player_StateName_Type.正常移动);
    }

    /// <summary>
    /// Registers each state instance under its enum key; note the 猴子猴孙 key holds a
    /// PlayerState_身外身法. The attack-check component is then tied to this transform as its attack
    /// position.
    /// </summary>
    private void F_初始化状态()
    {
        _FSM.AddState(Player_StateName_Type.正常移动, new PlayerState_正常移动().Init(_Data));
        _FSM.AddState(Player_StateName_Type.跳跃重击, new PlayerState_跳跃重击().Init(_Data));
        _FSM.AddState(Player_StateName_Type.完美闪避, new PlayerState_完美闪避().Init(_Data));
        _FSM.AddState(Player_StateName_Type.释放蓄力, new PlayerState_释放蓄力().Init(_Data));
        _FSM.AddState(Player_StateName_Type.聚形散气, new PlayerState_聚形散气().Init(_Data));
        _FSM.AddState(Player_StateName_Type.猴子猴孙, new PlayerState_身外身法().Init(_Data));
        _FSM.AddState(Player_StateName_Type.化形, new PlayerState_化形().Init(_Data));
        _FSM.AddState(Player_StateName_Type.破隐一击, new PlayerState_破隐一击().Init(_Data));
        _FSM.AddState(Player_StateName_Type.破棍式, new PlayerState_破棍式().Init(_Data));
        _FSM.AddState(Player_StateName_Type.斩棍式, new PlayerState_斩棍式().Init(_Data));
        _FSM.AddState(Player_StateName_Type.定身术, new PlayerState_定身术().Init(_Data));
        _FSM.AddState(Player_StateName_Type.出租云, new PlayerState_出租云().Init(_Data));
        _FSM.AddState(Player_StateName_Type.轻棍1, new PlayerState_轻棍1().Init(_Data));
        _FSM.AddState(Player_StateName_Type.轻棍2, new PlayerState_轻棍2().Init(_Data));
        _FSM.AddState(Player_StateName_Type.轻棍3, new PlayerState_轻棍3().Init(_Data));
        _FSM.AddState(Player_StateName_Type.棍花, new PlayerState_棍花().Init(_Data));
        _FSM.AddState(Player_StateName_Type.跳跃, new PlayerState_跳跃().Init(_Data));
        _FSM.AddState(Player_StateName_Type.受击, new PlayerState_受击().Init(_Data));
        _FSM.AddState(Player_StateName_Type.翻滚, new PlayerState_翻滚().Init(_Data));
        _FSM.AddState(Player_StateName_Type.蓄力, new PlayerState_蓄力().Init(_Data));
        _FSM.AddState(Player_StateName_Type.喝酒, new PlayerState_喝酒().Init(_Data));
        _FSM.AddState(Player_StateName_Type.死亡, new PlayerState_死亡().Init(_Data));
        _FSM.AddState(Player_StateName_Type.打坐, new PlayerState_打坐().Init(_Data));
        _FSM.AddState(Player_StateName_Type.精魄, new PlayerState_精魄().Init(_Data));
        _FSM.AddState(Player_StateName_Type.划沙, new PlayerState_划沙().Init(_Data));
        _FSM.AddState(Player_StateName_Type.打飞机, new PlayerState_打飞机().Init(_Data));
        _FSM.AddState(Player_StateName_Type.AK, new PlayerState_AK().Init(_Data));
        _FSM.AddState(Player_StateName_Type.爆竹, new PlayerState_爆竹().Init(_Data));
        _FSM.AddState(Player_StateName_Type.下地狱100层, new PlayerState_下地狱100层().Init(_Data));
        _FSM.AddState(Player_StateName_Type.马楼跳跳跳, new PlayerState_马楼跳跳跳().Init(_Data));
        _FSM.AddState(Player_StateName_Type.马楼划龙舟, new PlayerState_马楼划龙舟().Init(_Data));

        _Data._Mono组件._C_攻击判断._Tsf_攻击位置 = transform;
    }

    public void F_SetPos(Vector2 pos)
    {
        transform.position = pos;
    }

    /// <summary>
    /// Enabling swaps the model material at once. Disabling clears the enabled and triggered flags,
    /// tweens _mCurr阴阳 to 0 over 0.5 seconds while calling F_阴阳值变化 on every step, and restores the
    /// default material only when the tween finishes.
    /// </summary>
    public void F_启动阴阳Mat(bool 是启动)
    {
        if (是启动)
        {
            _Data._已启用_阴阳Mat = true;
            _Data._Mono组件._SR_Model.material = _Data._Mono组件._Mat_阴阳;
        }
        else
        {
            _Data._已启用_阴阳Mat = false;
            _Data._已经触发阴阳效果_阳 = false;
            _Data._已经触发阴阳效果_阴 = false;
            DOTween.To(() => _Data._mCurr阴阳, x => { _Data._mCurr阴阳 = x; _Data.F_阴阳值变化(); }, 0, 0.5f).OnComplete(
                () =>
                {
                    _Data._Mono组件._SR_Model.material = _Data._Mono组件._Mat_默认;
                }
                );
        }
    }

    #region 切换场景日蚀M

    void F_触发切换场景()
    {
        // Does nothing once dead; otherwise sets _能保留豆子 before returning to 正常移动.
        if (_FSM.currStateName == Player_StateName_Type.死亡) return;
        _Data._能保留豆子 = true;
        ChangeToState(Player_StateName_Type.正常移动);
    }

    public void F_马楼划龙舟_发生撞击()
    {
        // Forwards the collision only while the current state is 马楼划龙舟; the null-conditional
        // covers a state object of another type.
        if (_FSM.currStateName == Player_StateName_Type.马楼划龙舟)
            (_FSM.currState as PlayerState_马楼划龙舟)?.F_马楼划龙舟_发生撞击();
    }

    public void F_开始下地狱100层()
    {
        ChangeToState(Player_StateName_Type.下地狱100层);
    }
    public void F_地狱100层中让玩家转起来()
    {
        // Goes through F_特殊操作_1, so it also requires _能否操作.
        if (_FSM.currStateName == Player_StateName_Type.下地狱100层)
            F_特殊操作_1();
    }

    public void F_离开地狱100层()
    {
        ChangeToState(Player_StateName_Type.正常移动);
    }

    public bool F_玩家已经死亡()
    {
        return _FSM.currStateName == Player_StateName_Type.死亡;
    }

    /// <summary>
    /// Turns off jumping and the player's own collider now and schedules the method named in Invoke
    /// to restore both after time seconds.
    /// </summary>
    public void F_地狱100层_碰撞器关闭一段时间(float time)
    {
        _Data._下地狱100层_可以跳跃 = false;
        Invoke("F_地狱100层_碰撞器关闭一段时间_Invoke", time);
        _Data._Mono组件._Co_自身碰撞器.enabled = false;
    }

    public void F_地狱100层_碰撞器关闭一段时间_Invoke()
    {
        _Data._下地狱100层_可以跳跃 = true;
        _Data._Mono组件._Co_自身碰撞器.enabled = true;
    }
    public void F_杀死玩家()
    {
        if (_FSM.currStateName == Player_StateName_Type.死亡)
        {
            return;
        }
        // Health is forced to -1 and 死亡 entered on the machine directly, bypassing ChangeState's
        // stamina check.
        _Data._Curr生命 = -1;
        _FSM.ChangeState(Player_StateName_Type.死亡);
    }

    public void F_外部施加跳跃高度(float 高度)
    {
        _FSM.currState.F_外部施加跳跃高度(高度);
    }
    public void F_开始马楼跳跳跳()
    {
        ChangeToState(Player_StateName_Type.马楼跳跳跳);
    }

    public void F_开始马楼划龙舟()
    {
        ChangeToState(Player_StateName_Type.马楼划龙舟);
    }

    public void F_进入滑沙场地()
    {
        ChangeToState(Player_StateName_Type.划沙);
    }
    public void F_离开滑沙场地()
    {
        // Leaving the sand area lands in 翻滚, not 正常移动.
        ChangeToState(Player_StateName_Type.翻滚);
    }

    public void F_开始打飞机()
    {
        ChangeToState(Player_StateName_Type.打飞机);
    }

    public void F_结束打飞机()
    {
        // Setting _静止玩家 makes _能否操作 false, so input and hits are ignored and Update only watches
        // for death until F_重置状态 clears it.
        _静止玩家 = true;
    }

    public C_爆竹 _Curr爆竹;
    public void F_拿起爆竹(C_爆竹 爆竹)
    {
        Physics2D.IsTouching(_Data._Mono组件._Co_自身碰撞器, 爆竹._Co2D);
        // Stored before the current state is notified, so the state can read _Curr爆竹 inside
        // F_拿起爆竹.
        _Curr爆竹 = 爆竹;
        _FSM.currState.F_拿起爆竹();
    }

    public void F_打坐(Vector2 pos)
    {
        // Position is set before the state change so 打坐 starts at pos.
        transform.position = pos;
        ChangeToState(Player_StateName_Type.打坐);
    }
    /// <summary>
    /// Switches unconditionally, unlike ChangeState below.
    /// </summary>
    public void ChangeToState(Player_StateName_Type state)
    {
        _FSM.ChangeState(state);
    }

    /// <summary>
    /// Rejects unknown keys with an error. If the target's stamina cost is positive and above
    /// current stamina, it plays the exhaustion sound, shows a tip and falls back to 正常移动; for
    /// example a cost of 30 with 20 stamina falls back, while a cost of 0 never blocks.
    /// </summary>
    public void ChangeState(Player_StateName_Type state)
    {
        if (!_FSM.states.TryGetValue(state, out var targetState))
        {
            Debug.LogError("无法切换到:" + state);
            return;
        }
        if (targetState._Data_Player_招式系数._气力消耗 > 0 && _Data._Curr气力 < targetState._Data_Player_招式系数._气力消耗)
        {
            Debug.LogError("气力不足，无法切换:" + state);
            AudioManager.Instance.F_Play_SFX_玩家_力竭();
            EventArgs_Player状态提示.Trigger("气力不足!", _Data._Mono组件._TipsUI);
            _FSM.ChangeState(Player_StateName_Type.正常移动);
            return;
        }
        _FSM.ChangeState(state);
    }

    #endregion

    void Update()
    {
        // While the player can't act, timers freeze and the only action is moving a dead player
        // into 死亡 if the machine isn't there yet.
        if (!_能否操作)
        {
            if (_Data._Is死亡 && _FSM.currStateName != Player_StateName_Type.死亡)
            {
                ChangeToState(Player_StateName_Type.死亡);
            }
            return;
        }

        // Counts down only while non-negative, so it settles slightly below zero; BeAttack blocks
        // only while it is above zero.
        if (_受击保护timer >= 0) _受击保护timer -= Time.deltaTime;
        if (_Data._State_攻击连段_判定Timer > 0)
        {
            _Data._State_攻击连段_判定Timer -= Time.deltaTime;
            // When the combo window runs out, the next light attack starts over at 轻棍1 and the
            // heavy-attack link flag is cleared.
            if (_Data._State_攻击连段_判定Timer <= 0)
            {
                _Data._State_攻击连段_判定 = Player_StateName_Type.轻棍1;
                _Data._重攻击衔接切手技 = false;
            }
        }
        
        // Timers are ticked first so states see this frame's combo reset.
        _FSM.OnUpdate();
        _Data.OnUpdate();
    }

    /// <summary>
    /// Vertical input is halved before normalizing: input (1,1) becomes (1,0.5), then about
    /// (0.894,0.447). Velocity eases toward speed times that direction with t = deltaTime*20, about
    /// a third of the way per frame at 60 fps and all the way at 20 fps or slower, since
    /// Vector2.Lerp clamps t. Returns whether input is held, not whether the body moves.
    /// </summary>
    public bool F_PlayerMove(float speed, bool can转向 = true)
    {
        float x = MyInputManager.Horizontal;
        float y = MyInputManager.Vertical * 0.5f;
        _Data._Dir = new Vector2(x, y).normalized;
        _Data._Mono组件._Rb2D.velocity = Vector2.Lerp(_Data._Mono组件._Rb2D.velocity, speed * _Data._Dir, Time.deltaTime * 20);
        if (can转向)
            F_玩家转向(x);

        if (x == 0 && y == 0) return false;
        return true;
    }

    /// <summary>
    /// Flips the scale only when x points against the current facing; x of 0 keeps it.
    /// </summary>
    public void F_玩家转向(float x)
    {
        if (x > 0 && !_Data._朝向右边)
        {
            _Data._朝向右边 = true;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (x < 0 && _Data._朝向右边)
        {
            _Data._朝向右边 = false;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// Always applies a facing: positive x faces right, zero or negative faces left.
    /// </summary>
    public void F_玩家转向_强制(float x)
    {
        if (x > 0)
        {
            _Data._朝向右边 = true;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            _Data._朝向右边 = false;
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// 重置玩家状态
    /// </summary>
    public void F_重置状态()
    {
        UIManager.Instance._Data._UI_InGame._InGame_Main.F_关闭化形UI();
        _静止玩家 = false;
        _Data._Mono组件._Rb2D.gravityScale = 0;
        _Data._Mono组件._打飞机云.SetActive(false);
        // Running tweens are killed before alpha is zeroed so none can overwrite it.
        _Data._Mono组件._SR_名刀.DOKill();
        _Data._Mono组件._SR_名刀.SetAlpha(0);
        _Data.F_初始化属性(false);
        _Data.F_触发所有事件();
        _Data.F_重生技能CD();
        // Set to -1 so the first hit after a reset is not blocked.
        _受击保护timer = -1;
        ChangeToState(Player_StateName_Type.正常移动);
    }

    public void F_加点后调用()
    {
        _Data.F_加点后调用();
    }

    public void F_计算加点加成()
    {
        _Data.F_计算加点加成();
    }

    #region 临时设置

    public void F_临时_设置气力上限百分比(float val)
    {
        _Data._Curr当前气力上限百分比 = val;
    }

    public void F_临时_设置生命上限百分比(float val)
    {
        _Data._Curr当前生命上限百分比 = val;
    }
    #endregion


    bool _已经注册交互 = false;

    /// <summary>
    /// The flag stops repeated calls from subscribing each handler again, which would run it once
    /// more per key press; F_注销交互事件 removes the same list only after a registration.
    /// </summary>
    public void F_注册交互事件()
    {
        if (_已经注册交互) return;
        _已经注册交互 = true;
        MyInputManager.Instance._Key_Down_饮酒 += F_喝酒;
        MyInputManager.Instance._Key_Down_定身术 += F_定身术;
        MyInputManager.Instance._Key_Down_隐身 += F_隐身;
        MyInputManager.Instance._Key_Down_猴子猴孙 += F_猴子猴孙;
        MyInputManager.Instance._Key_Down_化形 += F_化形;
        MyInputManager.Instance._Key_Down_精魄 += F_精魄;
        MyInputManager.Instance._Key_Down_跳跃 += F_跳跃Down;
        MyInputManager.Instance._Key_Up_跳跃 += F_跳跃Up;
        MyInputManager.Instance._Key_Down_轻攻击 += F_轻攻击Down;
        MyInputManager.Instance._Key_Up_轻攻击 += F_轻攻击Up;
        MyInputManager.Instance._Key_Down_翻滚 += F_翻滚;
        MyInputManager.Instance._Key_Down_棍花 += F_棍花Down;
        MyInputManager.Instance._Key_Up_棍花 += F_棍花Up;
        MyInputManager.Instance._Key_Down_重攻击 += F_重攻击Down;
        MyInputManager.Instance._Key_Up_重攻击 += F_重攻击Up;
        MyInputManager.Instance._Key_Down_AK += F_装备AK;
        MyInputManager.Instance._Key_Down_出租云 += F_出租云;
    }

    public void F_注销交互事件()
    {
        if (!_已经注册交互) return;
        _已经注册交互 = false;
        MyInputManager.Instance._Key_Down_饮酒 -= F_喝酒;
        MyInputManager.Instance._Key_Down_定身术 -= F_定身术;
        MyInputManager.Instance._Key_Down_隐身 -= F_隐身;
        MyInputManager.Instance._Key_Down_猴子猴孙 -= F_猴子猴孙;
        MyInputManager.Instance._Key_Down_化形 -= F_化形;
        MyInputManager.Instance._Key_Down_精魄 -= F_精魄;
        MyInputManager.Instance._Key_Down_跳跃 -= F_跳跃Down;
        MyInputManager.Instance._Key_Up_跳跃 -= F_跳跃Up;
        MyInputManager.Instance._Key_Down_轻攻击 -= F_轻攻击Down;
        MyInputManager.Instance._Key_Up_轻攻击 -= F_轻攻击Up;
        MyInputManager.Instance._Key_Down_翻滚 -= F_翻滚;
        MyInputManager.Instance._Key_Down_棍花 -= F_棍花Down;
        MyInputManager.Instance._Key_Up_棍花 -= F_棍花Up;
        MyInputManager.Instance._Key_Down_重攻击 -= F_重攻击Down;
        MyInputManager.Instance._Key_Up_重攻击 -= F_重攻击Up;
        MyInputManager.Instance._Key_Down_AK -= F_装备AK;
        MyInputManager.Instance._Key_Down_出租云 -= F_出租云;
    }

    /// <summary>
    /// Every key handler below follows this pattern: input is ignored when _能否操作 is false,
    /// otherwise the current state decides what the key does.
    /// </summary>
    public void F_喝酒()
    {
        if (!_能否操作) return;
        _FSM.currState.F_喝酒();
    }

    public void F_定身术()
    {
        if (!_能否操作) return;
        _FSM.currState.F_定身术();
    }

    public void F_隐身()
    {
        if (!_能否操作) return;
        _FSM.currState.F_隐身();
    }
    public void F_猴子猴孙()
    {
        if (!_能否操作) return;
        _FSM.currState.F_猴子猴孙();
    }
    
    public void F_化形()
    {
        if (!_能否操作) return;
        _FSM.currState.F_化形();
    }

    public void F_精魄()
    {
        if (!_能否操作) return;
        _FSM.currState.F_精魄();
    }

    public void F_装备AK()
    {
        if (!_能否操作) return;
        _FSM.currState.F_装备AK();
    }

    public void F_出租云()
    {
        if (!_能否操作) return;
        _FSM.currState.F_出租云();
    }

    public void F_跳跃Down()
    {
        if (!_能否操作) return;
        _FSM.currState.F_跳跃Down();
    }

    #region 跳跃上升下限
    public void F_跳跃Up()
    {
        if (!_能否操作) return;
        _FSM.currState.F_跳跃Up();
    }
    #endregion

    /// <summary>
    /// Not bound to a key in F_注册交互事件; F_地狱100层中让玩家转起来 calls it.
    /// </summary>
    public void F_特殊操作_1()
    {
        if (!_能否操作) return;
        _FSM.currState.F_特殊操作_1();
    }

    public void F_轻攻击Down()
    {
        if (!_能否操作) return;
        _FSM.currState.F_轻攻击Down();
    }

    public void F_轻攻击Up()
    {
        if (!_能否操作) return;
        _FSM.currState.F_轻攻击Up();
    }

    public void F_翻滚()
    {
        if (!_能否操作) return;
        _FSM.currState.F_翻滚();
    }

    public void F_棍花Down()
    {
        if (!_能否操作) return;
        _FSM.currState.F_棍花Down();
    }
    public void F_棍花Up()
    {
        if (!_能否操作) return;
        _FSM.currState.F_棍花Up();
    }

    public void F_重攻击Down()
    {
        if (!_能否操作) return;
        _FSM.currState.F_重攻击Down();
    }

    public void F_重攻击Up()
    {
        if (!_能否操作) return;
        _FSM.currState.F_重攻击Up();
    }
}
