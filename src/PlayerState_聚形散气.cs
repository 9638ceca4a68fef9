/*
 * Shadow-form skill state that runs its own nested state machine while active. OnEnter spends
 * mana, starts the cooldown, tints the sprite, spawns a companion object and dashes like a roll.
 * For the first 0.3 s all input is ignored; then the inner machine starts in normal movement and
 * input callbacks are forwarded to its current sub-state. Sub-states reach the rigidbody,
 * animator, data and move helpers through the outer state handed to F_Init, and switch among
 * themselves through F_FSM_聚形散气_ChangeState. When the duration runs out the state either leaves
 * for normal movement or, while charging, only ends the visual effect.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class PlayerState_聚形散气 : Player_StateBase
{
    /// <summary>
    /// Move cost tables (roll, jump, charge) read by the matching sub-states rather than by this
    /// state itself.
    /// </summary>
    public DataInfo_Player招式 _Data_Player_招式系数_翻滚;
    public DataInfo_Player招式 _Data_Player_招式系数_跳跃;
    public DataInfo_Player招式 _Data_Player_招式系数_蓄力;
    /// <summary>
    /// Shared by the entry dash and the roll sub-state.
    /// </summary>
    public float _翻滚速度;

    /// <summary>
    /// Inner machine keyed by PlayerState_聚形散气_State. Its sub-states are built once in the
    /// constructor and reused on every activation.
    /// </summary>
    BELTELIO_FSM<PlayerState_聚形散气_State, PlayerState_聚形散气_Base> _FSM_聚形散气;

    /// <summary>
    /// OnEnter sets this to a fixed 5 rather than reading the rigidbody. OnExit writes it back to
    /// the rigidbody, and the roll sub-state copies it so its own exit restores the same value.
    /// </summary>
    public float _EnterDrag;
    /// <summary>
    /// Counts down the 0.3 s startup. _前摇结束 turns true when it reaches zero, and only then are
    /// input and sub-state updates passed on.
    /// </summary>
    float _Timer_前摇;
    bool _前摇结束;

    /// <summary>
    /// Companion spawned on entry. It is nulled once destroyed, so F_结束影身效果 destroys it at most
    /// once.
    /// </summary>
    EnemyAI_猴子猴孙_聚形散气 _猴子猴孙_聚形散气;



    public PlayerState_聚形散气() : base()
    {
        _Data_Player_技能 = MyDataManager.F_Get_Player_技能(102);
        _Data_Player_招式系数_翻滚 = MyDataManager.F_Get_Player_招式系数(1012);
        _Data_Player_招式系数_跳跃 = MyDataManager.F_Get_Player_招式系数(1013);
        _Data_Player_招式系数_蓄力 = MyDataManager.F_Get_Player_招式系数(1011);
        _翻滚速度 = MyDataManager.Instance._SOData_Player.翻滚速度;


        // F_Init returns the sub-state itself, so each one can be built, linked to this outer
        // state and registered in a single expression.
        _FSM_聚形散气 = new BELTELIO_FSM<PlayerState_聚形散气_State, PlayerState_聚形散气_Base>();
        _FSM_聚形散气.AddState(
            PlayerState_聚形散气_State.正常移动,
            new PlayerState_聚形散气_正常移动().F_Init(this)
            );
        _FSM_聚形散气.AddState(
           PlayerState_聚形散气_State.喝酒,
           new PlayerState_聚形散气_喝酒().F_Init(this)
           );
        _FSM_聚形散气.AddState(
             PlayerState_聚形散气_State.翻滚,
             new PlayerState_聚形散气_翻滚().F_Init(this)
             );
        _FSM_聚形散气.AddState(
            PlayerState_聚形散气_State.跳跃,
            new PlayerState_聚形散气_跳跃().F_Init(this)
            );
        _FSM_聚形散气.AddState(
           PlayerState_聚形散气_State.蓄力,
           new PlayerState_聚形散气_蓄力().F_Init(this)
           );
    }

    /// <summary>
    /// Sub-states call this to switch to a sibling, for example the roll and drink sub-states
    /// returning to normal movement when their timers end.
    /// </summary>
    public void F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State state)
    {
        _FSM_聚形散气.ChangeState(state);
    }

    public override void OnEnter()
    {
        // Total duration is the skill table value plus level buff 1702. For example, 8 plus a buff
        // of 2 gives 10 s of _Timer.
        _Timer = (_Data_Player_技能._持续时间 + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1702));
        // With no current sub-state, the null-conditional calls in OnUpdate, OnExit and the input
        // handlers do nothing during startup. This also drops the sub-state left over from the
        // previous activation.
        _FSM_聚形散气.currState = null;

        _前摇结束 = false;
        _Data.F_设置技能CD(_Data._聚形散气TimerID, _Data_Player_技能._冷却时间);
        _Data._Curr法力 -= _Data_Player_技能._法力消耗;

        _NextState = Player_StateName_Type.正常移动;
        // Tints the sprite over 0.33 s; F_结束影身效果 fades it back to white.
        _Mono组件._SR_Model.DOColor(new Color(0.4f, 0.6f, 1f, 0.9f), 0.33f);

        _EnterDrag = 5;
        _Rb2D.drag = 0;
        _Rb2D.velocity = Vector2.zero;
        _猴子猴孙_聚形散气 = MonoBehaviour.Instantiate<EnemyAI_猴子猴孙_聚形散气>(
            _Mono组件._PlayerAI_猴子猴孙_聚形散气,
            _Mono.transform.position,
            Quaternion.identity
            );

        _Ani.Play(AniID._Player_向前闪);
        // Same dash rule as the standalone roll: facing side when there is no input, otherwise
        // _Dir times the roll speed.
        if (_Data._Dir == Vector2.zero)
        {
            _Rb2D.velocity = new Vector2((_Data._朝向右边 ? 1 : -1) * _翻滚速度, 0);
        }
        else
        {
            _Rb2D.velocity = _Data._Dir * _翻滚速度;
        }

        // Marks the effect as active. OnUpdate checks it so the timeout branch runs only until the
        // effect has ended.
        _Data._Is聚形散气 = true;
        _Timer_前摇 = 0.3f;
        AudioManager.Instance.F_Play_SFX_玩家_完美闪避();
    }

    /// <summary>
    /// Ends the visual side of the skill: clears the flag, restores the colour and destroys the
    /// companion. A second call only repeats the tint and flag, because the companion reference is
    /// already null.
    /// </summary>
    void F_结束影身效果()
    {
        _Data._Is聚形散气 = false;
        _Mono组件._SR_Model
            .DOColor(new Color(1, 1f, 1f, 1f), 0.33f);
        if (_猴子猴孙_聚形散气 != null)
        {
            _猴子猴孙_聚形散气.F_销毁();
            _猴子猴孙_聚形散气 = null;
        }
    }

    public override void OnExit()
    {
        // The current sub-state's OnExit runs too, so it can undo its own changes. For example,
        // the roll sub-state turns collisions back on and the charge sub-state unsubscribes.
        _Rb2D.drag = _EnterDrag;
        F_结束影身效果();
        _FSM_聚形散气.currState?.OnExit();
    }

    public override void OnUpdate()
    {
        // The main timer runs during startup as well, so the 0.3 s comes out of the total
        // duration.
        _Timer -= Time.deltaTime;
        if (_前摇结束)
        {
            _FSM_聚形散气.currState?.OnUpdate();

        }
        else
        {
            _Timer_前摇 -= Time.deltaTime;
            if (_Timer_前摇 <= 0)
            {
                _前摇结束 = true;
                // When startup ends, the first sub-state is entered exactly once, here.
                _FSM_聚形散气.ChangeState(PlayerState_聚形散气_State.正常移动);
            }

        }

        if (_Timer <= 0)
        {
            // This guard stops the branch from repeating every frame once the effect has ended
            // while charging. The outer state then stays until the charge sub-state leaves through
            // ChangeToState.
            if (_Data._Is聚形散气)
            {
                // While charging, only the visuals end and the charge carries on. Because _Is聚形散气
                // is now false, the charge sub-state's roll input then goes to the standalone roll
                // state.
                if (_FSM_聚形散气.currStateName == PlayerState_聚形散气_State.蓄力)
                {
                    F_结束影身效果();
                }
                else
                {
                    ChangeToState(Player_StateName_Type.正常移动);
                }
            }
        }
    }


    public override void F_轻攻击Down()
    {
        // Light attack is handled here rather than forwarded, so it leaves for 破隐一击 from any
        // sub-state once startup is over.
        if (_前摇结束)
        {
            ChangeToState(Player_StateName_Type.破隐一击);
        }
    }
    public override void F_喝酒()
    {
        // Input arriving before startup ends is dropped. After that it is forwarded, and a
        // sub-state that does not override a handler ignores it through the empty base method.
        if (_前摇结束 == false) { return; }
        _FSM_聚形散气.currState?.F_喝酒();
    }
    public override void F_翻滚()
    {
        if (_前摇结束 == false) { return; }
        _FSM_聚形散气.currState?.F_翻滚();


    }
    public override void F_跳跃Down()
    {
        if (_前摇结束 == false) { return; }
        _FSM_聚形散气.currState?.F_跳跃Down();
    }
    public override void F_重攻击Down()
    {
        if (_前摇结束 == false) { return; }
        _FSM_聚形散气.currState?.F_重攻击Down();
    }
    public override void F_重攻击Up()
    {
        if (_前摇结束 == false) { return; }
        _FSM_聚形散气.currState?.F_重攻击Up();
    }
}

/// <summary>
/// Keys of the inner machine, one for each sub-state registered in the constructor.
/// </summary>
public enum PlayerState_聚形散气_State
{
    正常移动,
    喝酒,
    翻滚,
    跳跃,
    蓄力,
}
/// <summary>
/// Base for the inner sub-states. Every callback is an empty virtual, so a sub-state overrides only
/// the inputs it reacts to.
/// </summary>
public class PlayerState_聚形散气_Base : BELTELIO.IState
{
    protected PlayerState_聚形散气 _PlayerState_聚形散气;
    /// <summary>
    /// Links the sub-state to its owner and returns itself, so it can be passed straight into
    /// AddState.
    /// </summary>
    public PlayerState_聚形散气_Base F_Init(PlayerState_聚形散气 playerState_聚形散气)
    {
        _PlayerState_聚形散气 = playerState_聚形散气;
        return this;
    }
    public virtual void OnEnter()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnExit()
    {
    }


    public virtual void F_聚型散气_时间结束()
    {
    }

    public virtual void F_喝酒()
    {
    }

    public virtual void F_翻滚()
    {
    }

    public virtual void F_跳跃Down()
    {
    }

    public virtual void F_重攻击Down()
    {
    }

    public virtual void F_重攻击Up()
    {
    }
}
/// <summary>
/// Drinking sub-state. It stops the player, uses one drink and heals, then returns to inner normal
/// movement after 0.55 s.
/// </summary>
public class PlayerState_聚形散气_喝酒 : PlayerState_聚形散气_Base
{
    float _Timer;
    public override void OnEnter()
    {
        _PlayerState_聚形散气._Rb2D.velocity = Vector2.zero;
        _PlayerState_聚形散气._Ani.Play(AniID._Player_喝酒);
        _PlayerState_聚形散气._Data._Curr酒 -= 1;
        // Heals a fraction of max health. For example, a max of 500 with _葫芦_恢复 of 0.3 adds 150.
        _PlayerState_聚形散气._Data._Curr生命 += _PlayerState_聚形散气._Data._Max生命 * _PlayerState_聚形散气._Data._葫芦_恢复;
        AudioManager.Instance.F_Play_SFX_玩家_喝酒();
        _Timer = 0.55f;
    }


    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.正常移动);
        }
    }

    public override void OnExit()
    {

    }
}
/// <summary>
/// Inner normal movement. The run animation plays when F_PlayerMove returns true, the idle
/// animation otherwise.
/// </summary>
public class PlayerState_聚形散气_正常移动 : PlayerState_聚形散气_Base
{
    float _移动速度;

    public override void OnEnter()
    {
        _移动速度 = MyDataManager.Instance._SOData_Player.正常移动速度;
    }

    public override void OnUpdate()
    {
        if (_PlayerState_聚形散气.F_PlayerMove(_移动速度))
        {
            _PlayerState_聚形散气._Ani.Play(AniID._Player_跑步);
        }
        else
        {
            _PlayerState_聚形散气._Ani.Play(AniID._Player_站立);
        }
    }

    public override void OnExit()
    {
    }

    public override void F_喝酒()
    {
        // With no drinks left, the input is ignored and the sub-state stays.
        if (_PlayerState_聚形散气._Data._Curr酒 <= 0) { return; }
        _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.喝酒);
    }
    public override void F_翻滚()
    {
        _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.翻滚);
    }
    public override void F_跳跃Down()
    {
        _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.跳跃);
    }
    public override void F_重攻击Down()
    {
        // Heavy attack starts charging only when level buff 107 is above 0.1; otherwise it is
        // ignored.
        if (MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(107) > 0.1f)
        {
            _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.蓄力);
        }
    }
}
/// <summary>
/// Inner roll. It follows the standalone roll but has no perfect-dodge window, and after 0.315 s it
/// returns to inner normal movement instead of leaving the skill.
/// </summary>
public class PlayerState_聚形散气_翻滚 : PlayerState_聚形散气_Base
{
    float _EnterDrag;
    float _Timer;

    public override void OnEnter()
    {
        // Takes the outer state's drag (5) so leaving the roll restores the same drag that the
        // outer OnExit uses.
        _EnterDrag = _PlayerState_聚形散气._EnterDrag;
        _PlayerState_聚形散气._Rb2D.drag = 0;
        _PlayerState_聚形散气._Rb2D.velocity = Vector2.zero;
        _PlayerState_聚形散气._Ani.Play(AniID._Player_翻滚);
        if (_PlayerState_聚形散气._Data._Dir == Vector2.zero)
        {
            _PlayerState_聚形散气._Rb2D.velocity = new Vector2(
                (_PlayerState_聚形散气._Data._朝向右边 ? 1 : -1) * _PlayerState_聚形散气._翻滚速度, 0);
        }
        else
        {
            _PlayerState_聚形散气._Rb2D.velocity = _PlayerState_聚形散气._Data._Dir * _PlayerState_聚形散气._翻滚速度;
        }

        _PlayerState_聚形散气._Data._可以受击 = false;
        AudioManager.Instance.F_Play_SFX_玩家_跳跃_翻滚();
        _Timer = 0.315f;
        _PlayerState_聚形散气._Data._Curr气力 -= _PlayerState_聚形散气._Data_Player_招式系数_翻滚._气力消耗;
        Physics2D.IgnoreLayerCollision(
          6,
        3,
        true
        );
    }


    public override void OnExit()
    {          Physics2D.IgnoreLayerCollision(
            6,
        3,
        false
        );
        _PlayerState_聚形散气._Rb2D.drag = _EnterDrag;
        _PlayerState_聚形散气._Data._可以受击 = true;
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.正常移动);
        }
    }
}
/// <summary>
/// Inner charge. It follows the standalone charge state, but it marks _是影身蓄力 and hands the roll
/// input back to the inner roll while the effect is still active.
/// </summary>
public class PlayerState_聚形散气_蓄力 : PlayerState_聚形散气_Base
{
    bool _Is释放蓄力;
    float _移动速度_正常;
    float _移动速度_疾奔;
    float _当前移动速度;
    DataInfo_Player招式 _Data_Player_招式系数;
    float _Timer;
    int _当前豆子上限;

    public PlayerState_聚形散气_蓄力() : base()
    {
        _Data_Player_招式系数 = MyDataManager.F_Get_Player_招式系数(1011);
        _移动速度_正常 = MyDataManager.Instance._SOData_Player.蓄力移动速度;
        _移动速度_疾奔 = MyDataManager.Instance._SOData_Player.正常移动速度;
    }


    public override void OnEnter()
    {
        _PlayerState_聚形散气._Data._是影身蓄力 = true;
        _PlayerState_聚形散气._Mono组件._Player_蓄力特效.gameObject.SetActive(true);
        if (MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(103) > 0.1f)
        {
            _当前移动速度 = _移动速度_疾奔;
            Debug.LogError($"蓄力>>疾奔>>{_当前移动速度}");
        }
        else
        {
            _当前移动速度 = _移动速度_正常;
            Debug.LogError($"蓄力>>正常>>{_当前移动速度}");
        }

        _Is释放蓄力 = false;
        _Timer = 0.4f;
        _PlayerState_聚形散气._Data._能保留豆子 = false;
        _当前豆子上限 = _PlayerState_聚形散气._Data.F_获取当前豆子上限();

        // Subscribed on entry and unsubscribed in OnExit, so bead sounds play only while this
        // sub-state is current.
        BELTELIO_EventManager.Instance.Subscribe(
             EventArgs_Player_豆子_Change._EventID,
            F_豆子变化时
            );
    }

    public void F_豆子变化时(BELTELIO_EventArgs args)
    {
        if (((EventArgs_Player_豆子_Change)args)._当前Val != 0)
        {
            AudioManager.Instance.F_Play_SFX_玩家_蓄力加豆子时();
        }
    }

    public override void OnExit()
    {
        BELTELIO_EventManager.Instance.UnSubscribe(
        EventArgs_Player_豆子_Change._EventID,
    F_豆子变化时
    );

        _PlayerState_聚形散气._Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        // Unless _能保留豆子 has been set elsewhere, the beads are handed over in _释放豆子 and both
        // counters reset.
        if (_PlayerState_聚形散气._Data._能保留豆子 == false)
        {
            _PlayerState_聚形散气._Data._释放豆子 = _PlayerState_聚形散气._Data._Curr豆子;
            _PlayerState_聚形散气._Data._Curr豆子 = 0;
            _PlayerState_聚形散气._Data._Curr蓄力 = 0;
        }
    }

    public override void OnUpdate()
    {
        if (_PlayerState_聚形散气.F_PlayerMove(_当前移动速度))
        {
            _PlayerState_聚形散气._Ani.Play(AniID._Player_跑步);
        }
        else
        {
            _PlayerState_聚形散气._Ani.Play(AniID._Player_站立);
        }

        _Timer -= Time.deltaTime;
        // Release needs a request plus either four beads or 0.4 s since entry. For example,
        // letting go at 0.2 s with two beads waits until 0.4 s, while holding four beads releases
        // at once.
        if (_Is释放蓄力 && _PlayerState_聚形散气._Data._Curr豆子 == 4)
        {
            _PlayerState_聚形散气.ChangeToState(Player_StateName_Type.释放蓄力);
        }
        else if (_Is释放蓄力 && _Timer <= 0)
        {
            _PlayerState_聚形散气.ChangeToState(Player_StateName_Type.释放蓄力);
        }

        // Stamina drains per second of charging. Reaching zero forces a release request, just as
        // letting go of the button does.
        _PlayerState_聚形散气._Data._Curr气力 -= _Data_Player_招式系数._气力消耗 * Time.deltaTime;
        if (_PlayerState_聚形散气._Data._Curr气力 <= 0)
        {
            _Is释放蓄力 = true;
        }

        // Charge keeps building until the bead count equals the cap read on entry. The rate is the
        // move's 棍势值 plus _蓄力额外速度 per second.
        if (_PlayerState_聚形散气._Data._Curr豆子 != _当前豆子上限)
            _PlayerState_聚形散气._Data._Curr蓄力 += (_Data_Player_招式系数._棍势值 + _PlayerState_聚形散气._Data._蓄力额外速度) * Time.deltaTime;
    }

    public override void F_重攻击Up()
    {
        _Is释放蓄力 = true;
    }

    /// <summary>
    /// Which roll is used depends on whether the shadow effect is still active, since the effect
    /// can end while charging goes on.
    /// </summary>
    public override void F_翻滚()
    {
        _PlayerState_聚形散气._Mono组件._Player_蓄力特效.gameObject.SetActive(false);
        if (_PlayerState_聚形散气._Data._Is聚形散气)
        {
            _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.翻滚);
        }
        else
        {
            _PlayerState_聚形散气.ChangeToState(Player_StateName_Type.翻滚);
        }
    }
}
/// <summary>
/// Inner jump. It sets the airborne flag, spends jump stamina, steers horizontally at 5 and returns
/// to inner normal movement when the jump animation time is used up.
/// </summary>
public class PlayerState_聚形散气_跳跃 : PlayerState_聚形散气_Base
{
    float _Timer;

    public override void OnEnter()
    {
        _PlayerState_聚形散气._Data._Is腾空 = true;
        _PlayerState_聚形散气._Ani.Play(AniID._Player_跳跃);
        _Timer = _PlayerState_聚形散气._Data._Dict_AniName_time["跳跃"];
        _PlayerState_聚形散气._Data._Curr气力 -= _PlayerState_聚形散气._Data_Player_招式系数_跳跃._气力消耗;
        AudioManager.Instance.F_Play_SFX_玩家_跳跃_翻滚();
    }


    public override void OnExit()
    {
        _PlayerState_聚形散气._Data._Is腾空 = false;
    }

    float _跳跃移动速度 = 5;

    public override void OnUpdate()
    {
        _PlayerState_聚形散气.F_PlayerMove(_跳跃移动速度, false);
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _PlayerState_聚形散气.F_FSM_聚形散气_ChangeState(PlayerState_聚形散气_State.正常移动);
        }
    }

}
