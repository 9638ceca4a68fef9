/*
 * Holds the player's runtime numbers (level, health, mana, stamina, charge, beans, wine, yin-yang)
 * and derives the shown stats from table values, the permanent buff info, the equipped set and
 * level buff values from MyDataManager. Property setters clamp each value and raise the matching
 * EventArgs_..._Change so the HUD follows. F_初始化组件 and F_初始化属性 prepare components and numbers
 * before the getters are used. BeAttack routes hits to damage, stagger or death. Skill readiness
 * lives in private flags that BELTELIO_TimerManager timers turn back on, and OnUpdate regenerates
 * stamina and decays the yin-yang gauge each frame.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

/// <summary>
/// Serializable, with [SerializeField] on private numbers so Unity can show them in the inspector;
/// the PlayerController reference has no such attribute.
/// </summary>
[Serializable]
public class Player_StateData : IStateData
{
    /// <summary>
    /// Owner passed to the constructor and read through _Mono, which throws when it is null.
    /// </summary>
    private PlayerController _mMono;

    /// <summary>
    /// Filled on first access of _Mono组件 from the owner's GameObject and reused afterwards.
    /// </summary>
    private PlayerMono组件 _mMono组件;

    // ================= 基础资源 =================
    [Header("玩家基础数值")]
    public int _mMax等级;
    [SerializeField] private int _mCurr等级;
    [SerializeField] private float _mMax生命;
    /// <summary>
    /// Multiplier on the health cap, kept in 0.1..666 by its property; _CurrMax生命 multiplies it in,
    /// so 0.5 halves the usable cap.
    /// </summary>
    [SerializeField] private float _mCurr生命上限百分比;
    [SerializeField] private float _mCurr生命;
    [SerializeField] private float _mMax法力;
    [SerializeField] private float _mCurr法力;
    [SerializeField] private float _mMax气力;
    [SerializeField] private float _mCurr气力上限百分比;
    [SerializeField] private float _mCurr气力;
    /// <summary>
    /// Reset to _m气力_回转时间 on every _Curr气力 write; OnUpdate regenerates stamina only once it has
    /// counted down to zero.
    /// </summary>
    [SerializeField] private float _气力回转timer;
    [SerializeField] private float _m攻击力;
    [SerializeField] private float _mMax蓄力;
    [SerializeField] private float _mCurr蓄力;
    /// <summary>
    /// Read and written through _Curr豆子, which can force it to the cap.
    /// </summary>
    private int _mCurr豆子;
    [SerializeField] public float _mMax下一级所需经验;
    [SerializeField] private float _mCurr经验;
    [SerializeField] private int _mMax酒;
    [SerializeField] private int _mCurr酒;

    [SerializeField] private float _m葫芦_数量; // leveldata
    [SerializeField] private float _m葫芦_恢复; // leveldata
    /// <summary>
    /// The four 棍势 values become _mMax蓄力 for 0, 1, 2 and 3 held beans in the _Curr豆子 setter.
    /// </summary>
    [SerializeField] private float _m棍势_一段; // leveldata
    [SerializeField] private float _m棍势_二段; // leveldata
    [SerializeField] private float _m棍势_三段; // leveldata
    [SerializeField] private float _m棍势_四段; // leveldata
    [SerializeField] private float _m气力_恢复速度; // leveldata
    [SerializeField] private float _m气力_回转时间; // leveldata
    //各种Buff
    private int _第二豆等级;
    private int _第三豆等级;
    /// <summary>
    /// Positive values are 阳, negative are 阴; writes through _Curr阴阳 keep it within
    /// -_Max阴阳.._Max阴阳.
    /// </summary>
    public float _mCurr阴阳;
    /// <summary>
    /// Id taken from a new Guid's hash, so each instance gets its own timer id.
    /// </summary>
    public int _阴阳效果TimerID = Guid.NewGuid().GetHashCode();
    /// <summary>
    /// Seconds a triggered yin or yang effect lasts before its timer clears both flags and the
    /// gauge.
    /// </summary>
    private float _阴阳效果持续时间 = 10;
    private float _阳_生命值上限百分比 = 0.66f;
    private float _阳_攻击力倍率 = 1.33f;
    private float _阳_攻速间隔比例 = 0.66f;
    private float _阴_每秒回血回蓝百分比 = 0.03f;
    private float _阴_攻击力倍率 = 0.66f;
    private float _阴_攻速间隔比例 = 1.33f;
    /// <summary>
    /// Gauge units removed per second by OnUpdate; _Test_阴阳_衰退速度 can overwrite it.
    /// </summary>
    private float _阴阳_衰退速度 = 0.99f;
    private float _Max阴阳 = 99;
    /// <summary>
    /// While either flag is set, _Curr阴阳 drops writes, so the gauge stays frozen until the effect
    /// timer ends.
    /// </summary>
    public bool _已经触发阴阳效果_阳;
    public bool _已经触发阴阳效果_阴;

    /// <summary>
    /// When false, the gauge ignores writes and OnUpdate skips the 阴 healing and the decay.
    /// </summary>
    public bool _已启用_阴阳Mat;
    /// <summary>
    /// Shader property ids looked up once; F_阴阳值变化 writes the tint colour and strength through
    /// them.
    /// </summary>
    public int _MatID_Val = Shader.PropertyToID("_val");
    public int _MatID_Color = Shader.PropertyToID("_AddColor");

    /// <summary>
    /// Base damage factor while charging; the public 蓄力状态承受伤害 lowers it by a level buff.
    /// </summary>
    private float _m蓄力状态承受伤害;
    public float 影身状态承受伤害;

    public float _大圣套生命加成;
    public float _大圣套攻击加成;
    public float _大圣套攻速加成;

    public int _释放豆子;
    public float _成功识破_Timer = -1;
    public bool _触发完美闪避;
    public bool _朝向右边 = true;
    public bool _可以受击;
    public bool _释放蓄力状态;

    public bool _化形状态;
    public bool _可以识破;
    public bool _能保留豆子;
    public bool _成功识破;
    public bool _Is死亡;
    public bool _强制退出化形;
    public bool _Is聚形散气;

    public bool _Is免疫远程;

    public bool _Is腾空;
    public bool _识破_打中人;

    // ================= 技能冷却（独立管理） =================
    public int _定身术TimerID = Guid.NewGuid().GetHashCode();
    /// <summary>
    /// These ids, like the one above, are what F_设置技能CD compares against and what F_重生技能CD removes
    /// and re-adds.
    /// </summary>
    public int _聚形散气TimerID = Guid.NewGuid().GetHashCode();
    public int _身外身法TimerID = Guid.NewGuid().GetHashCode();
    public int _化形TimerID = Guid.NewGuid().GetHashCode();
    public int _精魄TimerID = Guid.NewGuid().GetHashCode();
    // ================= 控制 / 反馈 =================
    public float _本次受击时长 = 0.3f;
    private float _m默认受击时长 = 0.3f;

    //静态状态
    public Player_StateName_Type 当前状态_仅显示;

    //动态状态
    public float _CurrHeight;
    /// <summary>
    /// Clip name to length in seconds, filled by F_初始化组件 from the current animator controller.
    /// </summary>
    public MyDictionary<string, float> _Dict_AniName_time;

    public Vector2 _Dir;

    public I定身术 _定身目标;
    public List<I定身术> _List_定身目标;
    public bool _是影身蓄力;

    /// <summary>
    /// Ready flags start false; F_设置技能CD and F_重生技能CD clear them and their timers set them back to
    /// true.
    /// </summary>
    private bool _mIsOk_定身术;
    private bool _mIsOk_聚形散气;
    private bool _mIsOk_身外身法;
    private bool _mIsOk_化形;
    private bool _mIsOk_精魄;

    public bool _本次硬直是虚弱动作;

    /// <summary>
    /// While true, BeAttack returns at once and no part of the hit applies.
    /// </summary>
    public bool _名刀司命;

    /// <summary>
    /// Permanent bonuses assigned from save data in F_初始化属性 and added to attack and to the health,
    /// mana and stamina caps.
    /// </summary>
    public Player_BuffInfo player_BuffInfo_永久;
    private int _当前使用套装;
    /// <summary>
    /// Passive data read at field initialization; used only while the matching companion is
    /// unlocked and in use.
    /// </summary>
    private DataInfo_Player招式 猪八戒猪八戒被动 = MyDataManager.F_Get_Player_招式系数(2015);
    private DataInfo_Player招式 萍萍被动 = MyDataManager.F_Get_Player_招式系数(2021);
    public Player_StateName_Type _State_攻击连段_判定;
    public bool _重攻击衔接切手技;
    public float _State_攻击连段_判定Timer;

    public bool _已经触发四姐名刀;
    public bool _下地狱100层_可以跳跃;

    public float _广智_生命值 = 200;
    public float _广智_棍式 = 100;
    public float _广智_攻击力 = 10;

    /// <summary>
    /// Only stores the owner; component setup and stat loading wait for F_初始化组件 and F_初始化属性.
    /// </summary>
    public Player_StateData(PlayerController mono)
    {
        _mMono = mono;

        if (_Mono组件 == null)
        {
        }
    }

    /// <summary>
    /// Throws rather than returning null, so a missing owner fails at the first access.
    /// </summary>
    public PlayerController _Mono
    {
        get
        {
            if (_mMono == null)
            {
                //方式3：直接抛异常，强制规范（初学者推荐）
                throw new Exception("_mMono为空！");
            }
            return _mMono;
        }
    }

    /// <summary>
    /// Looks up PlayerMono组件 on the owner once and caches it; throws if the GameObject has none.
    /// </summary>
    public PlayerMono组件 _Mono组件
    {
        get
        {
            if (_mMono组件 == null)
            {
                _mMono组件 = _Mono.GetComponent<PlayerMono组件>();
                if (_mMono组件 == null)
                {
                    throw new Exception("没有<<PlayerMono组件>>");
                }
            }
            return _mMono组件;
        }
    }

    // test
    public float _Test_阴阳_衰退速度
    {
        set => _阴阳_衰退速度 = value;
    }

    /// <summary>
    /// Writes are dropped while the material effect is off or a yin or yang effect runs; otherwise
    /// the value is clamped to ±_Max阴阳 and F_阴阳值变化 updates triggers, HUD and material.
    /// </summary>
    public float _Curr阴阳
    {
        get => _mCurr阴阳;
        set
        {
            if (!_已启用_阴阳Mat) return;
            if (_已经触发阴阳效果_阳) return;
            if (_已经触发阴阳效果_阴) return;

            _mCurr阴阳 = Mathf.Clamp(value, -_Max阴阳, _Max阴阳);

            F_阴阳值变化();
        }
    }

    /// <summary>
    /// Going past _Max阴阳 - 1 in either direction (beyond 98 with the default 99) sets the effect
    /// flag for that sign and starts a timer under _阴阳效果TimerID that ends it after _阴阳效果持续时间
    /// seconds.
    /// </summary>
    public void F_阴阳值变化()
    {
        var absVal = Mathf.Abs(_mCurr阴阳);
        if (absVal > _Max阴阳 - 1) // 区分阴阳
        {
            absVal = _Max阴阳; //min=-99 max=99 最大极值 
            if (_mCurr阴阳 > 0)
            {
                _已经触发阴阳效果_阳 = true;
                // The 阳 flag lowers _CurrMax生命 by _阳_生命值上限百分比, so the health event is re-sent with
                // the new cap.
                EventArgs_Player_生命_Change.Trigger(_mCurr生命, 1f, _CurrMax生命, _Max生命);
            }
            else
            {
                _已经触发阴阳效果_阴 = true;
            }

            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _阴阳效果TimerID, _阴阳效果持续时间, () =>
            {
                _已经触发阴阳效果_阳 = false;
                _已经触发阴阳效果_阴 = false;
                // The flags are cleared first because the setter ignores writes while either is
                // set.
                _Curr阴阳 = 0;
            });
        }

        EventArgs_Player_阴阳值_Change.Trigger(_mCurr阴阳 > 0, absVal, _Max阴阳);

        // Tint strength follows the fill: 阳 at 49.5 of 99 gives Lerp(0, 0.3, 0.5) = 0.15 in white;
        // zero or 阴 uses black up to 0.9.
        if (_mCurr阴阳 > 0) //阳,测试使用 黑色暴增
        {
            _Mono组件._SR_Model.material.SetColor(_MatID_Color, Color.white);
            _Mono组件._SR_Model.material.SetFloat(_MatID_Val, Mathf.Lerp(0, 0.3f, absVal / _Max阴阳));
        }
        else
        {
            _Mono组件._SR_Model.material.SetColor(_MatID_Color, Color.black);
            _Mono组件._SR_Model.material.SetFloat(_MatID_Val, Mathf.Lerp(0, 0.9f, absVal / _Max阴阳));
        }
    }

    // ================= 面板属性（只读，带倍率） =================
    public float _轻攻击速度 =>
        Mathf.Clamp((1 - BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1201)) *
           (_当前使用套装 == 4002 ? 1 - _大圣套攻速加成 : 1) *
           (_已经触发阴阳效果_阳 ? _阳_攻速间隔比例 : 1) *
           (_已经触发阴阳效果_阴 ? _阴_攻速间隔比例 : 1), 0.33f, 3.33f);
    /// <summary>
    /// Base factor minus F_Get_PlayerLevel_BuffVal(1303), kept between 0.01 and the base; base 0.5
    /// with buff 0.2 gives 0.3.
    /// </summary>
    public float 蓄力状态承受伤害 => Mathf.Clamp(_m蓄力状态承受伤害 - BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1303), 0.01f, _m蓄力状态承受伤害);
    /// <summary>
    /// False while in 聚形散气 or dead.
    /// </summary>
    public bool _可以被敌人发现
    {
        get
        {
            if (_Is聚形散气) return false;
            if (_Is死亡) return false;
            return true;
        }
    }

    public float _蓄力额外速度 { get; set; }

    /// <summary>
    /// Max health times the cap multiplier, times 0.66 while 阳 is active; 1000 × 1 × 0.66 = 660.
    /// </summary>
    public float _CurrMax生命 => _Max生命 * _mCurr生命上限百分比 * (_已经触发阴阳效果_阳 ? _阳_生命值上限百分比 : 1);
    public float _攻击力 =>
        (_m攻击力 + player_BuffInfo_永久._攻击力)
         * (GameManager._10倍攻击 ? 20 : 1)
         * (_已经触发阴阳效果_阳 ? _阳_攻击力倍率 : 1)
         * (_已经触发阴阳效果_阴 ? _阴_攻击力倍率 : 1)
         * (_当前使用套装 == 4002 ? 1 +  _大圣套攻击加成 : 1);
    /// <summary>
    /// Base health times MyDataManager._已三连 plus the set bonus when set 4002 is worn, then the
    /// permanent buff added; _已三连 1, bonus 0.2 and base 500 give 600 before the buff.
    /// </summary>
    public float _Max生命 => _mMax生命 * (BELTELIO_MonoSingleton<MyDataManager>.Instance._已三连 + (_当前使用套装 == 4002 ? _大圣套生命加成 : 0)) + player_BuffInfo_永久._生命值;
    /// <summary>
    /// Adds the permanent buff and, while companion 3003 is in use, the _棍势值 of 萍萍被动.
    /// </summary>
    public float _Max法力 => _mMax法力 + player_BuffInfo_永久._法力值 + F_萍萍额外法力值上限();
    public float _Max气力 => _mMax气力 + player_BuffInfo_永久._气力值;
    public float _葫芦_恢复 => _m葫芦_恢复;

    /// <summary>
    /// Each _IsOk_ getter fails silently when the skill is locked; cooldown and mana failures also
    /// show a tip on _TipsUI, so reading these has a visible effect.
    /// </summary>
    public bool _IsOk_定身术
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_定身术) return false;
            if (!_mIsOk_定身术)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }

            // The cost comes from skill entry 101, looked up on every read.
            if (_Curr法力 < MyDataManager.F_Get_Player_技能(101)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Only the unlock flag is checked; no cooldown or mana cost applies here.
    /// </summary>
    public bool _IsOk_出租云
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_出租云) return false;
            return true;
        }
    }

    public bool _IsOk_AK
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_AK) return false;
            return true;
        }
    }

    public bool _IsOk_聚形散气
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_聚形散气) return false;
            if (!_mIsOk_聚形散气)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }
            if (_Curr法力 < MyDataManager.F_Get_Player_技能(102)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }

            return true;
        }
    }

    public bool _IsOk_身外身法
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._解锁_身外身法) return false;
            if (!_mIsOk_身外身法)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }
            if (_Curr法力 < MyDataManager.F_Get_Player_技能(104)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Same as _IsOk_化形_判断法力 without the mana check.
    /// </summary>
    public bool _IsOk_化形
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断当前化形是否已经解锁()) return false;
            if (!_mIsOk_化形)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }
            return true;
        }
    }

    public bool _IsOk_化形_判断法力
    {
        get
        {
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断当前化形是否已经解锁()) return false;
            if (!_mIsOk_化形)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }

            // The cost is read from the skill entry whose id is the current transformation id.
            if (_Curr法力 < MyDataManager.F_Get_Player_技能(BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._当前使用变身)._法力消耗)
            {
                EventArgs_Player状态提示.Trigger("法力不足!", _Mono组件._TipsUI);
                return false;
            }
            return true;
        }
    }

    public bool _IsOk_精魄
    {
        get
        {
            // Unlocked means the chosen 精魄 id is in the unlocked list.
            int id = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._当前使用精魄;
            if (!BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._List_已解锁_精魄.Contains(id)) return false;
            if (!_mIsOk_精魄)
            {
                EventArgs_Player状态提示.Trigger("冷却中...", _Mono组件._TipsUI);
                return false;
            }

            return true;
        }
    }

    // ================= 技能冷却管理 =================
    public void F_设置技能CD(int id, float time)
    {
        // Starts a `time`-second cooldown for the skill whose timer id matches: drops any timer
        // under that id, clears the ready flag, tells the UI, and adds a timer that sets the flag
        // back. An id matching no skill only removes its timer.
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(id);

        if (id == _定身术TimerID)
        {
            Debug.Log($"定身术CD:{time}");
            _mIsOk_定身术 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_定身术CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => _mIsOk_定身术 = true);

        }
        else if (id == _聚形散气TimerID)
        {
            Debug.Log($"聚形散气CD:{time}");
            _mIsOk_聚形散气 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_聚形散气CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => _mIsOk_聚形散气 = true);

        }
        else if (id == _身外身法TimerID)
        {
            Debug.Log($"身外身法CD:{time}");
            _mIsOk_身外身法 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_身外身法CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => _mIsOk_身外身法 = true);

        }
        else if (id == _化形TimerID)
        {
            Debug.Log($"化形CD:{time}");
            _mIsOk_化形 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_化形CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => _mIsOk_化形 = true);
        }
        else if (id == _精魄TimerID)
        {
            Debug.Log($"精魄CD:{time}");
            _mIsOk_精魄 = false;
            BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_精魄CD(time);
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, id, time, () => _mIsOk_精魄 = true);
        }
    }

    /// <summary>
    /// Restarts all five skill cooldowns at 1 second, so every skill is briefly blocked and they
    /// all become ready together.
    /// </summary>
    public void F_重生技能CD()
    {
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_定身术TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_聚形散气TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_身外身法TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_化形TimerID);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.RemoveTimer(_精魄TimerID);
        _mIsOk_定身术 = false;
        _mIsOk_聚形散气 = false;
        _mIsOk_身外身法 = false;
        _mIsOk_化形 = false;
        _mIsOk_精魄 = false;
        float timer = 1;
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_定身术CD(timer);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_聚形散气CD((timer));
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_身外身法CD(timer);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_化形CD(timer);
        BELTELIO_MonoSingleton<UIManager>.Instance.F_UI_精魄CD(timer);

        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _定身术TimerID, timer, () => _mIsOk_定身术 = true);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _聚形散气TimerID, timer, () => _mIsOk_聚形散气 = true);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _身外身法TimerID, timer, () => _mIsOk_身外身法 = true);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _化形TimerID, timer, () => _mIsOk_化形 = true);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _精魄TimerID, timer, () => _mIsOk_精魄 = true);
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(this, _阴阳效果TimerID, timer, () => { });
    }

    // ================= 受击 =================
    public float _默认受击时长 => _m默认受击时长;
    /// <summary>
    /// Checks run in order: 名刀司命 stops everything, immune ranged hits cost stamina, forced hits
    /// skip dodging and _可以受击, dodgeable hits may be read or perfectly dodged, _可以受击 filters the
    /// rest, and the current state decides how damage applies.
    /// </summary>
    public void BeAttack(AttackInfo attackInfo)
    {
        // Full damage; a survivor gains the hit's yin-yang and enters 受击 if the hit staggers,
        // otherwise the player switches to 死亡 and the death event fires.
        void f_受击()
        {
            _Curr生命 -= attackInfo.atk_生命;
            if (_Curr生命 > 0)
            {
                _Curr阴阳 += attackInfo.atk_阴阳;
                if (attackInfo.atk_有僵直)
                {
                    // Hit durations of 0.05 s or less fall back to _默认受击时长.
                    if (attackInfo.atk_受击时长 <= 0.05f)
                    {
                        _本次受击时长 = _默认受击时长;
                    }
                    else
                    {
                        _本次受击时长 = attackInfo.atk_受击时长;
                    }
                    _本次硬直是虚弱动作 = attackInfo.atk_硬直是虚弱动作;
                    _Mono.ChangeToState(Player_StateName_Type.受击);
                }
            }
            else
            {
                _Mono.ChangeToState(Player_StateName_Type.死亡);
                EventArgs_Player_死亡.Trigger();
            }
        }

        //死亡后无敌
        if (_名刀司命) return;

        //免疫远程
        if (_Is免疫远程 && attackInfo.atk_Is远程)
        {
            // A blocked ranged hit costs 5 stamina, which also restarts the regen delay, and
            // spawns sparks aimed from the hit point toward the player.
            _Curr气力 -= 5;
            C_特效_火花 effect = MonoBase.Instantiate(_Mono组件._特效_火花Prefab, attackInfo.atk_Pos, Quaternion.identity);
            effect.F_Init((((Vector2)_Mono组件.transform.position) - attackInfo.atk_Pos).normalized);
            return;
        }

        // Drag and knockback data are set before the dodge checks, so they change even when the
        // hit is then dodged or ignored.
        _Mono组件._Rb2D.drag = 5;
        _Mono._BeAttack_Pos = attackInfo.atk_Pos;
        _Mono._BeAttack_击退力度 = attackInfo.atk_击退力度;
        if (attackInfo.atk_强制受击)
        {
            Debug.LogError("Player被 atk_强制受击 2");
            f_受击();
            return;
        }

        if (attackInfo.atk_可以被闪避)
        {
            // In the read window the first hit plays the effect and marks success; later hits in
            // that window are ignored too.
            if (_可以识破)
            {
                if (!_成功识破)
                {
                    _Mono组件._PS_识破特效.Play();
                    _成功识破 = true;
                    return;
                }
                return;
            }
            else if (_触发完美闪避)
            {
                _Mono.ChangeToState(Player_StateName_Type.完美闪避);
                // A perfect dodge grants one bean through _Curr豆子.
                _Curr豆子++;
                return;
            }
        }

        //使用技能/翻滚时
        if (_可以受击 == false) return;

        // While transformed, this method applies no damage.
        if (_化形状态)
        {
        }
        else if (_释放蓄力状态)
        {
            // Damage is scaled by 蓄力状态承受伤害; a 100 hit at factor 0.3 removes 30.
            _Curr生命 -= attackInfo.atk_生命 * 蓄力状态承受伤害;
            if (_Curr生命 <= 0)
            {
                // As in f_受击, death in the charging or shadow state triggers the death event, but
                // these branches never stagger.
                _Mono.ChangeToState(Player_StateName_Type.死亡);
                EventArgs_Player_死亡.Trigger();
                return;
            }

            _Curr阴阳 += attackInfo.atk_阴阳;
        }
        else if (_Is聚形散气)
        {
            // Like the charging branch, but scaled by 影身状态承受伤害.
            _Curr生命 -= attackInfo.atk_生命 * 影身状态承受伤害;
            if (_Curr生命 <= 0)
            {
                _Mono.ChangeToState(Player_StateName_Type.死亡);
                EventArgs_Player_死亡.Trigger();
                return;
            }

            _Curr阴阳 += attackInfo.atk_阴阳;
        }
        else
        {

            f_受击();
        }
    }

    /// <summary>
    /// Clamps to 0.._mMax等级, stores it in MyDataManager, reloads stats with 游戏中升级 true (refilling
    /// health, mana and stamina, zeroing charge, keeping beans, experience and wine) and re-sends
    /// every HUD event.
    /// </summary>
    public int _Curr等级
    {
        get => _mCurr等级;
        set
        {
            _mCurr等级 = Mathf.Clamp(value, 0, _mMax等级);
            BELTELIO_MonoSingleton<MyDataManager>.Instance._玩家等级 = _mCurr等级;
            F_初始化属性(true);
            F_触发所有事件();

            EventArgs_Player_等级_Change.Trigger(_mCurr等级);
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_玩家_等级();
        }
    }

    /// <summary>
    /// Clamped to 0.._mMax酒.
    /// </summary>
    public int _Curr酒
    {
        get => _mCurr酒;
        set
        {
            _mCurr酒 = value;
            _mCurr酒 = Mathf.Clamp(_mCurr酒, 0, _mMax酒);
            EventArgs_Player_酒_Change.Trigger(_mCurr酒, 1, _mMax酒);
        }
    }
    /// <summary>
    /// The lower clamp of -0.01 lets health go just below zero; the low-health tip divides by
    /// _Max生命, not the current cap.
    /// </summary>
    public float _Curr生命
    {
        get => _mCurr生命;
        set
        {
            _mCurr生命 = value;
            _mCurr生命 = Mathf.Clamp(_mCurr生命, -0.01f, _CurrMax生命);
            EventArgs_Player状态提示_生命过低.Trigger(_mCurr生命 / _Max生命 < 0.2f);
            EventArgs_Player_生命_Change.Trigger(_mCurr生命, 1, _CurrMax生命, _Max生命);
        }
    }
    public float _Curr法力
    {
        get => _mCurr法力;
        set
        {
            _mCurr法力 = value;
            _mCurr法力 = Mathf.Clamp(_mCurr法力, -0.01f, _Max法力);
            EventArgs_Player_法力_Change.Trigger(_mCurr法力, 1, _Max法力);
        }
    }
    /// <summary>
    /// Every write, spending included, restarts the regen delay.
    /// </summary>
    public float _Curr气力
    {
        get => _mCurr气力;
        set
        {
            _mCurr气力 = value;
            _气力回转timer = _m气力_回转时间;
            _mCurr气力 = Mathf.Clamp(_mCurr气力, -0.01f, _CurrMax气力);
            EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1, _CurrMax气力, _Max气力);
        }
    }

    /// <summary>
    /// Usable stamina cap: _Max气力 times the cap multiplier.
    /// </summary>
    public float _CurrMax气力 => _Max气力 * _mCurr气力上限百分比;
    /// <summary>
    /// Clamps the multiplier to 0.1..666 and re-clamps current stamina without restarting the regen
    /// delay; the event carries -1 here.
    /// </summary>
    public float _Curr当前气力上限百分比
    {
        get => _mCurr气力上限百分比;
        set
        {
            _mCurr气力上限百分比 = Mathf.Clamp(value, 0.1f, 666);
            _mCurr气力 = Mathf.Clamp(_mCurr气力, -0.01f, _CurrMax气力);
            EventArgs_Player_气力_Change.Trigger(_mCurr气力, -1, _CurrMax气力, _Max气力);
        }
    }

    public float _Curr当前生命上限百分比
    {
        get => _mCurr生命上限百分比;
        set
        {
            _mCurr生命上限百分比 = Mathf.Clamp(value, 0.1f, 666);
            _mCurr生命 = Mathf.Clamp(_mCurr生命, -0.01f, _CurrMax生命);
            EventArgs_Player_生命_Change.Trigger(_mCurr生命, -1, _CurrMax生命, _Max生命);
        }
    }

    /// <summary>
    /// Once charge is within 0.01 of the max and beans are below the cap, one bean is added; charge
    /// goes back to 0 unless that bean filled the cap, where the bean setter set it to the new max.
    /// Cap 3 with 1 bean: beans become 2, charge 0.
    /// </summary>
    public float _Curr蓄力
    {
        get => _mCurr蓄力;
        set
        {
            _mCurr蓄力 = value;
            _mCurr蓄力 = Mathf.Clamp(_mCurr蓄力, -0.01f, _mMax蓄力);

            if (_mCurr蓄力 + 0.01f >= _mMax蓄力 && _Curr豆子 != F_获取当前豆子上限())
            {
                _Curr豆子++;
                if (_Curr豆子 != F_获取当前豆子上限()) _mCurr蓄力 = 0;
            }
            EventArgs_Player_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力);
        }
    }

    /// <summary>
    /// With GameManager._3豆状态 on, reads return the cap and writes are forced to it.
    /// </summary>
    public int _Curr豆子
    {
        get
        {
            if (GameManager._3豆状态)
            {
                return F_获取当前豆子上限();
            }
            return _mCurr豆子;
        }

        set
        {
            int curMaxBeatCount = F_获取当前豆子上限();

            if (GameManager._3豆状态)
            {
                value = curMaxBeatCount;
            }
            if (_mCurr豆子 == value) return;
            Debug.LogError($"_Curr豆子>>当前豆子上限:{curMaxBeatCount}>>val:{value}>>{curMaxBeatCount == _mCurr豆子 && value == curMaxBeatCount - 1}");
            // Spending one bean from a full stock also empties charge through _Curr蓄力.
            if (curMaxBeatCount == _mCurr豆子 && value == curMaxBeatCount - 1)
            {
                _Curr蓄力 = 0;
                Debug.LogWarning("何意喂啊");
            }
            _mCurr豆子 = value;
            _mCurr豆子 = Mathf.Clamp(_mCurr豆子, 0, curMaxBeatCount);
            // The charge needed follows the held count, 0 → 一段 up to 3 → 四段, each only if the cap
            // exceeds that count; at cap 1 with 1 bean, _mMax蓄力 keeps its old value.
            if (_mCurr豆子 == 0) _mMax蓄力 = _m棍势_一段;
            else if (curMaxBeatCount > 1 && _mCurr豆子 == 1) _mMax蓄力 = _m棍势_二段;
            else if (curMaxBeatCount > 2 && _mCurr豆子 == 2) _mMax蓄力 = _m棍势_三段;
            else if (curMaxBeatCount > 3 && _mCurr豆子 == 3) _mMax蓄力 = _m棍势_四段;

            // A full stock also shows a full charge bar.
            if (_mCurr豆子 == curMaxBeatCount)
            {
                _mCurr蓄力 = _mMax蓄力;
                EventArgs_Player_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力);
            }
            EventArgs_Player_豆子_Change.Trigger(_mCurr豆子, 1, curMaxBeatCount);


            Debug.LogError($"---当前豆子:{_mCurr豆子},豆子上限:{curMaxBeatCount}");
        }
    }

    // ================= 初始化 =================
    public void F_初始化组件()
    {
        // Needs the owner's components; records each animation clip's length by name and mirrors
        // every FSM state change into 当前状态_仅显示.
        _Mono组件._Player_蓄力特效.F_Init(this);
        _Mono组件._C_攻击判断._阵营 = _Mono._阵营;

        _Dict_AniName_time = new MyDictionary<string, float>();

        foreach (var i in _Mono组件._Ani.runtimeAnimatorController.animationClips)
        {
            _Dict_AniName_time.TryAdd(i.name, i.length);
        }
        _Mono._FSM.OnStateChange += (a, b) =>
        {
            当前状态_仅显示 = b;
        };
    }
    /// <summary>
    /// Resets combat flags and the yin-yang gauge, loads table values, recomputes base stats and
    /// set, then refills. With 游戏中升级 false it also faces right, clears beans, restores saved
    /// experience and fills the gourd.
    /// </summary>
    public void F_初始化属性(bool 游戏中升级 = false)
    {
        _当前使用套装 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._当前使用套装;
        _释放豆子 = 0;
        _触发完美闪避 = false;
        _可以受击 = true;
        _释放蓄力状态 = false;
        _可以识破 = false;
        _能保留豆子 = false;
        _成功识破 = false;
        _Is死亡 = false;
        _Is聚形散气 = false;
        _重攻击衔接切手技 = false;
        _Is腾空 = false;
        _已经触发四姐名刀 = false;
        _名刀司命 = false;
        _mCurr生命上限百分比 = 1;
        _mCurr气力上限百分比 = 1;

        _mCurr阴阳 = 0;
        _已经触发阴阳效果_阳 = false;
        _已经触发阴阳效果_阴 = false;
        _State_攻击连段_判定 = Player_StateName_Type.轻棍1;
        _State_攻击连段_判定Timer = 0;
        SOData_Player data = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Player;
        // Max level is the last index of the level list: 10 rows give levels 0..9.
        _mMax等级 = data._List_Player等级.Count - 1;
        _mCurr等级 = BELTELIO_MonoSingleton<MyDataManager>.Instance._玩家等级;
        player_BuffInfo_永久 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._Player_BuffInfo_永久;
        // Clamped before _List_Player等级 is indexed by it below.
        _mCurr等级 = Mathf.Clamp(_mCurr等级, 0, _mMax等级);

        //葫芦
        _mMax酒 = data.葫芦_数量;
        _m葫芦_恢复 = data.葫芦_恢复;
        _m棍势_一段 = data.棍势_一段;
        _m棍势_二段 = data.棍势_二段;
        _m棍势_三段 = data.棍势_三段;
        _m棍势_四段 = data.棍势_四段;
        _m气力_恢复速度 = data.气力_恢复速度;
        _m气力_回转时间 = data.气力_回转时间;

        _第二豆等级 = data.第二个豆等级;
        _第三豆等级 = data.第三个豆等级;

        _m蓄力状态承受伤害 = data.蓄力状态承受伤害;
        影身状态承受伤害 = data.影身状态承受伤害;

        _大圣套生命加成 = data.大圣套生命加成;
        _大圣套攻击加成 = data.大圣套攻击加成;
        _大圣套攻速加成 = data.大圣套攻速加成;

        var data2 = data._List_Player等级[_mCurr等级];
        // Base stats are recomputed before the refill so _CurrMax生命, _Max法力 and _Max气力 use the new
        // values; the set check also swaps the animator controller.
        F_计算加点加成();
        F_检查并更新套装();


        _mMax下一级所需经验 = data2._下一级所需经验;

        _mCurr生命 = _CurrMax生命;
        _mCurr法力 = _Max法力;
        // Stamina is filled to _Max气力, which equals _CurrMax气力 because the multiplier was just
        // reset to 1.
        _mCurr气力 = _Max气力;
        _mMax蓄力 = _m棍势_一段;
        _mCurr蓄力 = 0;
        if (!游戏中升级)
        {
            _朝向右边 = true;
            _Mono.transform.localScale = new Vector3(1, 1, 1);
            _mCurr蓄力 = 0;
            _mCurr豆子 = 0;
            _mCurr经验 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._Player经验;
            _mCurr酒 = _mMax酒;
        }
    }

    /// <summary>
    /// Reads the equipped set, announces it and picks the animator controller: _AniC_大圣 for set
    /// 4002, _AniC_天命人 for any other.
    /// </summary>
    public void F_检查并更新套装()
    {
        _当前使用套装 = BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._当前使用套装;
        EventArgs_Player_套装_Change.Trigger(_当前使用套装);
        if (_当前使用套装 == 4002)
        {
            _Mono组件._Ani.runtimeAnimatorController = _Mono组件._AniC_大圣;
        }
        else
        {
            _Mono组件._Ani.runtimeAnimatorController = _Mono组件._AniC_天命人;
        }
    }
    /// <summary>
    /// Base stats come from the current level row when Launcher._开启旧升级_等级数值 is set, else from row
    /// 0; with Launcher._开启新升级系统, level buff values are added on top and the gourd count is rounded
    /// to an int.
    /// </summary>
    public void F_计算加点加成()
    {
        SOData_Player data = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Player;
        DataInfo_Player等级 data2 = data._List_Player等级[_mCurr等级];
        if (Launcher._开启旧升级_等级数值)
        {
            _mMax生命 = data2._生命;
            _mMax法力 = data2._法力;
            _mMax气力 = data2._气力;
            _m攻击力 = data2._攻击力;
            _蓄力额外速度 = data2._蓄力额外速度;
        }
        else
        {
            var data3 = data._List_Player等级[0];
            _mMax生命 = data3._生命;
            _mMax法力 = data3._法力;
            _mMax气力 = data3._气力;
            _m攻击力 = data3._攻击力;
            _蓄力额外速度 = data3._蓄力额外速度;
        }

        _mMax酒 = data.葫芦_数量;
        _m葫芦_恢复 = data.葫芦_恢复;

        if (Launcher._开启新升级系统)
        {
            _m攻击力 += BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1001);
            _mMax生命 += BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1002);
            _mMax法力 += BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1003);
            _mMax气力 += BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1004);
            _蓄力额外速度 += BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1301);

            _mMax酒 += Mathf.RoundToInt(BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1802));
            _m葫芦_恢复 += (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1801));
        }
    }

    /// <summary>
    /// Current values are capped at the new maxima (health against _Max生命, not the current cap)
    /// before every HUD event is re-sent.
    /// </summary>
    public void F_加点后调用()
    {
        if (_mCurr法力 > _Max法力) _mCurr法力 = _Max法力;
        if (_mCurr生命 > _Max生命) _mCurr生命 = _Max生命;
        if (_mCurr气力 > _Max气力) _mCurr气力 = _Max气力;
        F_触发所有事件();
    }

    /// <summary>
    /// Re-sends every HUD value so listeners match the stored numbers; the 化形 events carry fixed
    /// values.
    /// </summary>
    public void F_触发所有事件()
    {
        EventArgs_Player_等级_Change.Trigger(_mCurr等级);
        EventArgs_Player_酒_Change.Trigger(_mCurr酒, 1, _mMax酒);
        EventArgs_Player_生命_Change.Trigger(_mCurr生命, 1, _CurrMax生命, _Max生命);
        EventArgs_Player_法力_Change.Trigger(_mCurr法力, 1, _Max法力);
        EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1, _CurrMax气力, _Max气力);
        EventArgs_Player_阴阳值_Change.Trigger(true, _mCurr阴阳, _Max阴阳);
        EventArgs_Player_蓄力_Change.Trigger(_mCurr蓄力, 1, _mMax蓄力);
        var curVal = F_获取当前豆子上限();
        EventArgs_Player_豆子_Change.Trigger(_mCurr豆子, 1, curVal);
        EventArgs_Player_经验_Change.Trigger(_mCurr经验, 0, _mMax下一级所需经验);
        EventArgs_Player_豆子_Change.Trigger(_mCurr豆子, 1, curVal);
        EventArgs_Player状态提示_生命过低.Trigger(_mCurr生命 / _Max生命 < 0.2f);
        EventArgs_Player_化形_生命_Change.Trigger(1, 1, 1);
        EventArgs_Player_化形_神力_Change.Trigger(1, 1, 1);
        EventArgs_Player_化形_蓄力_Change.Trigger(0, 1, 1);
    }

    public void F_触发玩家三条事件()
    {
        EventArgs_Player_生命_Change.Trigger(_mCurr生命, 1, _CurrMax生命, _Max生命);
        EventArgs_Player_法力_Change.Trigger(_mCurr法力, 1, _Max法力);
        EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1, _CurrMax气力, _Max气力);
    }

    /// <summary>
    /// Bean cap: 4 with set 4002, otherwise 3 or 2 once the level reaches the third or second bean
    /// threshold, else 1.
    /// </summary>
    public int F_获取当前豆子上限()
    {
        if (_当前使用套装 == 4002) return 4;
        if (_Curr等级 >= _第三豆等级)
        {
            return 3;
        }
        else if (_Curr等级 >= _第二豆等级)
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// No gain at max level. Each level-up through _Curr等级 reloads stats and sets the next
    /// requirement, so the loop compares against the new one: need 100, have 80, gain 150 gives
    /// 230, then 130 after one level-up. Experience is then saved.
    /// </summary>
    public void F_增加经验(float val)
    {
        if (_Curr等级 == _mMax等级) return;
        _mCurr经验 += val;
        while (_mCurr经验 >= _mMax下一级所需经验)
        {
            Debug.LogError("======升级======");
            _mCurr经验 -= _mMax下一级所需经验;
            _Curr等级++;
        }
        EventArgs_Player_经验_Change.Trigger(_mCurr经验, val, _mMax下一级所需经验);
        BELTELIO_MonoSingleton<MyDataManager>.Instance._Data_SL._Player经验 = _mCurr经验;
        BELTELIO_MonoSingleton<MyDataManager>.Instance.F_保存数据();
    }

    /// <summary>
    /// Regenerates stamina only after the delay has run out, at _m气力_恢复速度 plus the companion bonus
    /// per second, writing _mCurr气力 directly so the delay is not restarted.
    /// </summary>
    public void OnUpdate()
    {
        if (_气力回转timer <= 0f)
        {
            if (_mCurr气力 < _CurrMax气力)
            {
                _mCurr气力 += Time.deltaTime * (_m气力_恢复速度 + F_猪八戒额外气力恢复速度());
                _mCurr气力 = Mathf.Clamp(_mCurr气力, 0, _CurrMax气力);
                EventArgs_Player_气力_Change.Trigger(_mCurr气力, 1f, _CurrMax气力, _Max气力);
            }
        }
        else _气力回转timer -= Time.deltaTime;

        if (_已启用_阴阳Mat)
        {
            if (_已经触发阴阳效果_阴)
            {
                // The 阴 effect restores 3% of max mana and health per second.
                _Curr法力 += Time.deltaTime * _Max法力 * _阴_每秒回血回蓝百分比;
                _Curr生命 += Time.deltaTime * _Max生命 * _阴_每秒回血回蓝百分比;
            }

            // 衰退
            if (Mathf.Abs(_Curr阴阳) > 0.8f)
            {
                // Beyond ±0.8 the gauge moves toward zero at _阴阳_衰退速度 per second; writes go
                // through _Curr阴阳, so decay stops while an effect is active.
                if (_Curr阴阳 > 0)
                {
                    _Curr阴阳 = Mathf.Clamp(_Curr阴阳 - Time.deltaTime * _阴阳_衰退速度, 0, _Max阴阳);
                }
                else
                {
                    _Curr阴阳 = Mathf.Clamp(_Curr阴阳 + Time.deltaTime * _阴阳_衰退速度, -_Max阴阳, 0);
                }
            }
        }
    }

    /// <summary>
    /// True only if the last FSM state is none of the five listed, the effect has not fired yet,
    /// and companion 3002 is unlocked and in use.
    /// </summary>
    public bool F_可以触发四姐名刀()
    {
        if (_Mono._FSM.lastState == Player_StateName_Type.打飞机) return false;
        if (_Mono._FSM.lastState == Player_StateName_Type.下地狱100层) return false;
        if (_Mono._FSM.lastState == Player_StateName_Type.马楼跳跳跳) return false;
        if (_Mono._FSM.lastState == Player_StateName_Type.马楼划龙舟) return false;
        if (_Mono._FSM.lastState == Player_StateName_Type.划沙) return false;
        if (!_已经触发四姐名刀 && BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断同伴是否解锁并且使用(3002)) return true;
        return false;
    }

    /// <summary>
    /// Adds 猪八戒猪八戒被动._气力消耗 to stamina regen while companion 3001 is in use.
    /// </summary>
    private float F_猪八戒额外气力恢复速度()
    {
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断同伴是否解锁并且使用(3001))
        {
            return 猪八戒猪八戒被动._气力消耗;
        }
        else return 0;
    }

    /// <summary>
    /// Adds 萍萍被动._棍势值 to the mana cap while companion 3003 is in use, otherwise 0.
    /// </summary>
    private float F_萍萍额外法力值上限()
    {
        if (BELTELIO_MonoSingleton<MyDataManager>.Instance.F_判断同伴是否解锁并且使用(3003))
        {
            return 萍萍被动._棍势值;
        }
        else return 0;
    }

}
