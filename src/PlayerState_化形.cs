/*
 * Runs the player's transformed mode. On entry it pays the skill's mana cost, builds a fresh
 * PlayerState_化形Data and an inner BELTELIO_FSM whose states depend on the 化形 ID, hides the normal
 * model and shows the form's component. While the form is active, input and hits from the outer
 * player state machine go to the inner FSM's current state, and OnUpdate drains 神力 and expires the
 * light-attack combo. Inner states reach back through the shared data object, which exposes this
 * class's combo fields as properties. On exit the real cooldown is set, the form is hidden, and
 * the data and FSM are cleared one frame later.
 */
using BELTELIO;
using UnityEngine;

public class PlayerState_化形 : Player_StateBase
{
    /// <summary>
    /// Read once in OnEnter and used again by OnExit to pick which form to tear down.
    /// </summary>
    int _当前使用化形ID;

    /// <summary>
    /// Gates OnUpdate: it is set true only after OnEnter has finished setup, and set false first
    /// thing in OnExit.
    /// </summary>
    bool _化形中=false;

    /// <summary>
    /// Counts down in OnUpdate, and the combo resets when it crosses zero; e.g. 0.3 with 0.1 s
    /// frames resets on about the third frame. Inner states write it through PlayerState_化形Data.
    /// </summary>
    public float _State_攻击连段_判定Timer;
    public int _轻攻击序号;
    public bool _重攻击衔接切手技;

    #region 化形状态机
    /// <summary>
    /// Recreated on every OnEnter; the per-form setup methods register its states before the first
    /// ChangeState.
    /// </summary>
    BELTELIO_FSM<TypeName_化形, PlayerState_化形_Base> _FSM_化形;
    PlayerState_化形Data _Data_化形;
    #endregion

    public override void OnEnter()
    {
        _当前使用化形ID = MyDataManager.Instance._Data_SL._当前使用变身;
        // _Data_Player_技能 must be loaded here before F_Init, because the data object's F_获取基础数值
        // reads its _持续时间.
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(_当前使用化形ID);

        _Data._Curr法力 -= _Data_Player_技能._法力消耗;

        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main.F_开启化形UI(_当前使用化形ID);

        // Sets the form bars to full life and 神力 and an empty 蓄力, using the (current, 1, max)
        // shape the data setters use; F_Init writes backing fields directly and fires no events of
        // its own.
        EventArgs_Player_化形_生命_Change.Trigger(1, 1, 1);
        EventArgs_Player_化形_神力_Change.Trigger(1, 1, 1);
        EventArgs_Player_化形_蓄力_Change.Trigger(0, 1, 1);

        _Data_化形 = new PlayerState_化形Data();
        _FSM_化形 = new BELTELIO_FSM<TypeName_化形, PlayerState_化形_Base>();

        // These references must be set before F_Init, which reads the player data, this state and
        // the ID to compute the form's stats.
        _Data_化形._MonoPlayer = _Mono;
        _Data_化形._PlayerState_化形 = this;
        _Data_化形._化形ID = _当前使用化形ID;
        _Data_化形._Mono组件Player = _Mono组件;
        // Each known ID picks a form component and a state set; any other ID leaves through F_退出化形
        // before the model is hidden.
        if (_当前使用化形ID == 2001)
        {
            _Data_化形._Mono组件_化形 = _Mono组件._Mono组件_广智;
            _Data_化形.F_Init();
            F_化形_广智_OnEnter();
        }
        else if (_当前使用化形ID == 2002)
        {
            _Data_化形._Mono组件_化形 = _Mono组件._Mono组件_寅虎;
            _Data_化形.F_Init();
            F_化形_寅虎_OnEnter();
        }
        else if (_当前使用化形ID == 2003)
        {
            _Data_化形._Mono组件_化形 = _Mono组件._Mono组件_黄龙;
            _Data_化形.F_Init();
            F_化形_黄龙_OnEnter();
        }
        else
        {
            F_退出化形();
            return;
        }
        // Hides the base model by alpha rather than by deactivating it, then shows the form object
        // in its place.
        _Mono组件._SR_Model.SetAlpha(0);
        _Data_化形._Mono组件_化形.gameObject.SetActive(true);
        _Data_化形._Mono组件_化形._Ani.Play("站立");

        _Data._强制退出化形 = false;

        // While transformed the timer is given 1; the cooldown that counts is set in OnExit.
        _Data.F_设置技能CD(_Data._化形TimerID, 1);
        Vector2 pos = _Mono组件.transform.position;
        GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);

        // The combo starts fresh on every entry.
        _轻攻击序号 = 1;
        _重攻击衔接切手技 = false;
        // Only valid after the per-form method has registered 正常移动.
        F_化形_ChangeState(TypeName_化形.正常移动);
        _化形中=true;
    }

    public override void OnExit()
    {
        _化形中 = false;
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main.F_关闭化形UI();

        // The cooldown is the skill's value minus the buff from ID 1602, floored at 1: 10 minus 3
        // gives 7, and 10 minus 12 gives -2, which becomes 1.
        float _冷却时间 = _Data_Player_技能._冷却时间 - MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1602);
        if (_冷却时间 < 1)
        {
            _冷却时间 = 1;
        }
        _Data.F_设置技能CD(_Data._化形TimerID, _冷却时间);

        _Rb2D.drag = 5;

        // Re-evaluates the low-life hint against the player's own health, since the form's life
        // setter drove it while transformed; e.g. 15 of 100 is 0.15 and shows the hint.
        EventArgs_Player状态提示_生命过低.Trigger(_Data._Curr生命/_Data._Max生命<0.2f);

        // Smoke is skipped when _强制退出化形 is set; OnEnter clears that flag on each entry.
        if (!_Data._强制退出化形)
        {
            Vector2 pos = _Mono组件.transform.position;
            GameObject.Instantiate(_Mono组件._GO_烟雾特效Prefab, pos + new Vector2(0, 1.15f), Quaternion.identity);
        }
        _Mono组件._SR_Model.SetAlpha(1);
        if (_当前使用化形ID == 2001)
        {
            F_化形_广智_OnExit();
        }
        else if (_当前使用化形ID == 2002)
        {
            F_化形_寅虎_OnExit();
        }
        else if (_当前使用化形ID == 2003)
        {
            F_化形_黄龙_OnExit();
        }
        // The data and FSM are dropped one frame later through the timer manager rather than at
        // once; until then they stay reachable.
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(_Mono.gameObject, 1, () => {
            _Data_化形 = null;
            _FSM_化形 = null;
        }, 0, BELTELIO_UpdateTimeMode.帧计算, 1);
    }

    private void F_化形_广智_OnEnter()
    {
        _FSM_化形.AddState(TypeName_化形.正常移动, new PlayerState_化形_正常移动().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.轻攻击, new PlayerState_化形_广智_轻攻击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.重攻击, new PlayerState_化形_广智_重攻击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.受击, new PlayerState_化形_受击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.闪避, new PlayerState_化形_广智_闪避().Init(_Data_化形));

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_变身广智();//播放变身音效
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_广智BGM();
    }
    private void F_化形_寅虎_OnEnter()
    {
        // Of the three forms, only the 寅虎 setup shows the jump button, which its 正常移动 state uses
        // to enter 寅虎格挡.
        BELTELIO_MonoSingleton<UIManager>.Instance._Data._UI_InGame._InGame_Main._MyBtn_跳跃.gameObject.SetActive(true);

        _FSM_化形.AddState(TypeName_化形.正常移动, new PlayerState_化形_寅虎_正常移动().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.轻攻击, new PlayerState_化形_寅虎_轻攻击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.重攻击, new PlayerState_化形_寅虎_重攻击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.寅虎格挡, new PlayerState_化形_寅虎_格挡().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.受击, new PlayerState_化形_受击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.闪避, new PlayerState_化形_寅虎_闪避().Init(_Data_化形));

    }
    private void F_化形_黄龙_OnEnter()
    {
        // Runs after F_Init, so these hashes replace the ones F_Init set.
        _Data_化形._Ani_移动ID = Animator.StringToHash("Player_移动");
        _Data_化形._Ani_站立ID = Animator.StringToHash("Player_站立");

        _FSM_化形.AddState(TypeName_化形.正常移动, new PlayerState_化形_黄龙_正常移动().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.轻攻击, new PlayerState_化形_黄龙_轻攻击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.重攻击, new PlayerState_化形_黄龙_重攻击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.受击, new PlayerState_化形_受击().Init(_Data_化形));
        _FSM_化形.AddState(TypeName_化形.闪避, new PlayerState_化形_闪避().Init(_Data_化形));
    }
    private void F_化形_广智_OnExit()
    {
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_BGM_黑神话_悟空();
        _Mono组件._Mono组件_广智.gameObject.SetActive(false);
    }
    private void F_化形_寅虎_OnExit()
    {
        _Mono组件._Mono组件_寅虎.gameObject.SetActive(false);
    }
    private void F_化形_黄龙_OnExit()
    {
        _Mono组件._Mono组件_黄龙.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each input override forwards to the inner FSM's current state, so it needs the FSM built in
    /// OnEnter and not yet cleared.
    /// </summary>
    public override void F_轻攻击Down()
    {
        _FSM_化形.currState.F_轻攻击();
    }
    public override void F_重攻击Up()
    {
        _FSM_化形.currState.F_重攻击Up();
    }
    public override void F_重攻击Down()
    {
        _FSM_化形.currState.F_重攻击Down();
    }
    public override void F_翻滚()
    {
        _FSM_化形.currState.F_翻滚();
    }
    public override void F_跳跃Down()
    {
        _FSM_化形.currState.F_跳跃Down();
    }
    public override void F_跳跃Up()
    {
        _FSM_化形.currState.F_跳跃Up();
    }
    public override void F_化形()
    {
        Debug.LogError("尝试释放>>>>>化形");
        // When _IsOk_化形 is false only a cooldown tip is shown; otherwise the current inner state
        // decides what happens.
        if (_Data._IsOk_化形)
        {
            _FSM_化形.currState.F_化形();
        }
        else
        {
            EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
            Debug.LogError("化形 在冷却 或 未解锁");
        }
    }

    public override void OnUpdate()
    {
        if (!_化形中)
        {
            return;
        }
        // The inner state updates first, then 神力 drains at one unit per second of frame time.
        _FSM_化形.currState.OnUpdate();

        _Data_化形._Curr神力 -= Time.deltaTime;

        if (_State_攻击连段_判定Timer > 0)
        {
            _State_攻击连段_判定Timer -= Time.deltaTime;
            if (_State_攻击连段_判定Timer <= 0)
            {
                _轻攻击序号 = 1;
                _重攻击衔接切手技 = false;
            }
        }
        
    }

    /// <summary>
    /// Hits go to the inner state, which may parry them or pass them to
    /// PlayerState_化形Data.BeAttack.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        _FSM_化形.currState.BeAttack(attackInfo);
    }

    /// <summary>
    /// Virtual entry point that inner states reach through PlayerState_化形_Base.
    /// </summary>
    public virtual void F_化形_ChangeState(TypeName_化形 typeName_化形)
    {
        _FSM_化形.ChangeState(typeName_化形);
    }

    /// <summary>
    /// Leaves the 化形 state by switching the outer machine to 正常移动.
    /// </summary>
    public void F_退出化形()
    {
        ChangeState(Player_StateName_Type.正常移动);
    }
}
