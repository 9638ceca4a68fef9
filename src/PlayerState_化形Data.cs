/*
 * Holds the per-activation data of a 化形 form, along with the base and hit states of its inner FSM.
 * F_Init derives max life, 神力, 蓄力 and attack from two move-table rows keyed by the form ID and a
 * level buff, then fills the current values. Inner states read and write these values through
 * properties whose setters raise UI events. They arm the attack collider with F_设置攻击 and route
 * damage through BeAttack, which can end the form. Combo fields are not stored here; they are
 * forwarded to the owning PlayerState_化形.
 */
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class PlayerState_化形Data : IStateData
{
    public PlayerMono组件 _Mono组件Player;
    /// <summary>
    /// 持有data容器的类 玩家
    /// </summary>
    public PlayerController _MonoPlayer;
    public PlayerState_化形 _PlayerState_化形;

    #region 类
    /// <summary>
    /// The form's own component; F_Move, F_设置攻击 and the states drive its animator and attack
    /// collider.
    /// </summary>
    public EnemyMono组件 _Mono组件_化形;
    #endregion

    public int _化形ID;
    public DataInfo_Player招式 _Data_Player_招式系数;
    #region 动画相关
    [System.Obsolete]
    public Dictionary<string, float> _Dict_Anis_name_time;


    #endregion

    #region 化形属性变量
    /// <summary>
    /// 生命 专注力 气力
    /// </summary>
    float _mCurr神力;
    /// <summary>
    /// Each write raises the 神力 event, including the per-frame drains, so the bar follows every
    /// change.
    /// </summary>
    public float _Curr神力 { get => _mCurr神力; set
        {
            _mCurr神力 = value;
            
            EventArgs_Player_化形_神力_Change.Trigger(_mCurr神力, 1, _mMax神力);
        }
    }
    float _mCurr生命;
    /// <summary>
    /// Writes update the life bar and the low-life hint, which is true when the ratio is under 0.2,
    /// e.g. 19 of 100.
    /// </summary>
    public float _Curr生命 { get => _mCurr生命; 
        set { _mCurr生命 = value;
            EventArgs_Player状态提示_生命过低.Trigger(_mCurr生命 / _mMax生命 < 0.2f);
            EventArgs_Player_化形_生命_Change.Trigger(_mCurr生命, 1, _mMax生命);
        }
    }
    /// <summary>
    /// 代表蓄力条
    /// </summary>
    float _mCurr蓄力;
    /// <summary>
    /// 化形的属性 根据基础攻击力验证出来的伤害值 根据化形招式的系数 * 基础伤害
    /// </summary>
    float _化形_攻击力;
    /// <summary>
    /// 代表蓄力条
    /// </summary>
    float _mMax蓄力;

    float _mMax生命;
    float _mMax神力;

    /// <summary>
    /// 释放蓄力状态中。方便播放动画 定义不可受到攻击状态等等。结束的时候记得置false！
    /// </summary>
    public bool _释放蓄力状态 = false;
    /// <summary>
    /// Clamped to the range 0 to _mMax蓄力 before the event fires: with a max of 10, adding past it
    /// leaves 10, and subtracting below 0 leaves 0.
    /// </summary>
    public float _Curr蓄力 { get => _mCurr蓄力; set { _mCurr蓄力 = Mathf.Clamp(value, 0, _mMax蓄力);
            Debug.LogWarning($"蓄力>>>{_mCurr蓄力}");
            EventArgs_Player_化形_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力); } }
    public float _Max蓄力 => _mMax蓄力;
    /// <summary>
    /// Allows 0.2 of slack, so with a max of 10 a value of 9.8 is enough.
    /// </summary>
    public bool _Can大招 => _mCurr蓄力>= _mMax蓄力-0.2f;
    /// <summary>
    /// 是否不可受击状态
    /// </summary>
    public bool _不可受击状态 = false;
    #endregion

    #region 其他组件
    /// <summary>
    /// Forwarded to PlayerState_化形, so the combo state survives switches between inner states and
    /// is reset by that class's OnUpdate timer.
    /// </summary>
    public int _轻攻击序号 { get => _PlayerState_化形._轻攻击序号; set => _PlayerState_化形._轻攻击序号 = value; }
    public bool _重攻击衔接切手技 { get => _PlayerState_化形._重攻击衔接切手技; set => _PlayerState_化形._重攻击衔接切手技 = value; }
    public float _State_攻击连段_判定Timer { get => _PlayerState_化形._State_攻击连段_判定Timer; set => _PlayerState_化形._State_攻击连段_判定Timer = value; }
    /// <summary>
    /// 是否朝右
    /// </summary>
    public bool _朝向右边=>_MonoPlayer._Data._朝向右边;
    public Rigidbody2D _Rb2D => _MonoPlayer._Data._Mono组件._Rb2D;

    public Vector2 _Dir => _MonoPlayer._Data._Dir;
    /// <summary>
    /// 1-5 当前化形
    /// </summary>
    public Enum_化形_重攻击 _重击选项 = Enum_化形_重攻击.普通;
    #endregion

    /// <summary>
    /// 侧身闪避速度 广智取《棍势值》为速度 黄龙取《伤害系数》为速度
    /// </summary>
    public float _闪避速度;
    /// <summary>
    /// 闪避时间取《击退力度》为固定时间 黄龙取《伤害系数》为时间
    /// </summary>
    public float _闪避持续时间;
    /// <summary>
    /// 黄龙 方向闪避移动速度
    /// </summary>
    public float _移动速度;
    /// <summary>
    /// 广智消耗专注力 黄龙消耗气力
    /// </summary>
    public float _闪避消耗神力;

    public int _Ani_移动ID;
    public int _Ani_站立ID;

    /// <summary>
    /// Called by PlayerState_化形.OnEnter after the references are set; a form's setup may replace
    /// these hashes afterwards.
    /// </summary>
    public void F_Init()
    {
        _Ani_移动ID = Animator.StringToHash("移动");
        _Ani_站立ID = Animator.StringToHash("站立");

        F_获取基础数值();

        // Backing fields are written directly, so no UI events fire here.
        _mCurr生命 = _mMax生命;
        _mCurr神力 = _mMax神力;
        _mCurr蓄力 = 0;
        _释放蓄力状态 = false;
        _不可受击状态 = false;
        _重击选项 = Enum_化形_重攻击.普通;
    }

    void F_获取基础数值()
    {
        // Max 神力 is the skill's duration plus the buff from ID 1601.
        _mMax神力 = _PlayerState_化形._Data_Player_技能._持续时间 + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1601);

        float _化形等级 = MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(106);
        // Rows are keyed ID*100+50 and ID*100+51, e.g. ID 2002 reads 200250 and 200251; their
        // columns are reused for form stats as mapped below.
        DataInfo_Player招式 _Data_Player_招式_1 =MyDataManager. F_Get_Player_招式系数(_化形ID * 100 + 50);
        DataInfo_Player招式 _Data_Player_招式_2 = MyDataManager.F_Get_Player_招式系数(_化形ID * 100 + 51);
        // With a level of 2 and a row value of 0.1, the factor is 1.2, which scales both max life
        // and attack.
        float 强度放大 = 1 + _化形等级 * _Data_Player_招式_2._僵直伤害;
        _mMax生命 = _MonoPlayer._Data._Max生命 * _Data_Player_招式_1._伤害系数 * 强度放大;
        _化形_攻击力 = _MonoPlayer._Data._攻击力 * _Data_Player_招式_1._气力消耗 * 强度放大;
        _mMax蓄力 = _Data_Player_招式_1._僵直伤害;
        _闪避速度 = _Data_Player_招式_1._棍势值;
        _闪避持续时间 = _Data_Player_招式_1._击退力度;
        _移动速度 = _Data_Player_招式_2._伤害系数;
        _闪避消耗神力 = _Data_Player_招式_2._气力消耗;

        Debug.LogWarning($"当前化形加点强度:{_化形等级}>>生命值:{_mMax生命}>>攻击力:{_化形_攻击力}");
    }

    public void F_退出化形()
    {
        _PlayerState_化形.F_退出化形();
    }

    /// <summary>
    /// Moves at _移动速度 and picks the move or stand clip from the result of F_PlayerMove.
    /// </summary>
    public void F_Move()
    {
        if (_PlayerState_化形.F_PlayerMove(_移动速度, true))
        {
            _Mono组件_化形._Ani.Play(_Ani_移动ID);
        }
        else
        {
            _Mono组件_化形._Ani.Play(_Ani_站立ID);
        }
    }
    public void F_Move_不播放动画()
    {
        _PlayerState_化形.F_PlayerMove(_移动速度, true);
    }


    [System.Obsolete]
    public void F_获取动画长度()
    {
    }
    [System.Obsolete]
    public void F_设置攻击()
    {
        F_设置攻击(_Data_Player_招式系数);
    }
    /// <summary>
    /// Damage is the form's attack times the move's 伤害系数, e.g. 50 times 1.5 gives 75; the move's
    /// 气力消耗 is then taken from 神力 through its setter.
    /// </summary>
    public void F_设置攻击(DataInfo_Player招式 player招式)
    {
        _Data_Player_招式系数 = player招式;
        _Mono组件_化形._C_攻击判断._伤害 = _化形_攻击力 * player招式._伤害系数;
        _Mono组件_化形._C_攻击判断._僵直伤害 = player招式._僵直伤害;
        _Mono组件_化形._C_攻击判断._击退力度 = player招式._击退力度;
        _Curr神力 -= player招式._气力消耗;
    }

    public virtual void BeAttack(AttackInfo attackInfo)
    {
        // Has no effect at all while _不可受击状态 is set, not even recording the hit position.
        if (_不可受击状态)
        {
            return;
        }
        // Stored on the player for PlayerState_化形_受击, which reads them for knockback and facing.
        _MonoPlayer._BeAttack_Pos = attackInfo.atk_Pos;
        _MonoPlayer._BeAttack_击退力度 = attackInfo.atk_击退力度;
        // While a charge is being released, damage is scaled (e.g. 100 with a factor of 0.5 costs
        // 50), and the hit never switches to 受击.
        if (_释放蓄力状态)
        {
            _Curr生命 -= attackInfo.atk_生命 * _MonoPlayer._Data.蓄力状态承受伤害;
            if (_Curr生命 <= 0)
            {
                F_退出化形();
            }
        }
        else
        {
            _Curr生命 -= attackInfo.atk_生命;
            // Reaching zero exits the form before any stun is considered.
            if (_Curr生命 <= 0)
            {
                F_退出化形();
            }
            else if (attackInfo.atk_有僵直)
            {
                _PlayerState_化形.F_化形_ChangeState(TypeName_化形.受击);
            }
        }
    }
}

/// <summary>
/// Input handlers default to doing nothing, so each form state overrides only the inputs it reacts
/// to; BeAttack defaults to the shared damage rules.
/// </summary>
public class PlayerState_化形_Base : BELTELIO_State<PlayerState_化形_Base, PlayerState_化形Data>
{
    public float _Timer;
    public virtual void F_化形_ChangeState(TypeName_化形 typeName)
    {
        _Data._PlayerState_化形.F_化形_ChangeState(typeName);
    }
    public virtual void F_轻攻击()
    {
    }
    public virtual void F_重攻击Up()
    {
    }
    public virtual void F_重攻击Down()
    {
    }
    public virtual void F_翻滚()
    {
    }
    public virtual void F_化形()
    {
    }
    public virtual void F_棍花Down()
    {
    }
    public virtual void F_棍花Up()
    {
    }

    public virtual void F_跳跃Down()
    {
    }
    public virtual void F_跳跃Up()
    {
    }

    public virtual void BeAttack(AttackInfo attackInfo)
    {
        _Data.BeAttack(attackInfo);
    }
}

public class PlayerState_化形_受击 : PlayerState_化形_Base
{
    public override void OnEnter()
    {
        _Data._Mono组件_化形._Ani.Play("受击");

        // Pushes along the sign of player x minus attacker x. With the player at 5 and the
        // attacker at 3, that gives (2,0), normalised to (1,0), so the push is rightward at full
        // knockback. Equal x values give a zero vector and no push.
        _Data._Rb2D.velocity = 1f * _Data._MonoPlayer._BeAttack_击退力度 * new Vector2(_Data._MonoPlayer.transform.position.x - _Data._MonoPlayer._BeAttack_Pos.x, 0).normalized;
        //保持对上 受击后 应该要对这面面对的是 敌人前
        _Data._MonoPlayer.F_玩家转向(_Data._MonoPlayer._BeAttack_Pos.x - _Data._MonoPlayer.transform.position.x);

        // After 0.3 s of stagger, OnUpdate returns to 正常移动.
        _Timer = 0.3f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            F_化形_ChangeState(TypeName_化形.正常移动);
        }
    }
}
