using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class EnemyAI_赤尻马猴 : EnemyAI_Boss
{
    public Enum_对话 _This_对话类型_见面;
    public Enum_对话 _This_对话类型_死亡;

    public override Enum_对话 _对话类型_见面 => _This_对话类型_见面;
    public override Enum_对话 _对话类型_死亡 => _This_对话类型_死亡;

    public bool _生成时候蓄力攻击 = false;
    /// <summary>
    /// Hidden from the Inspector; while true, BeAttack drops every hit before the base class sees
    /// it.
    /// </summary>
    [HideInInspector]public bool _无敌=false;

    public Transform _Tsf_幻影攻击;
    public Transform _Tsf_地上剑气;
    public C_弹道_赤尻马猴_黑边血色剑气 _C_弹道_赤尻马猴_黑边血色剑气;
    public C_弹道_弓箭 _弹道_弓箭_幻影攻击;
    public SpriteRenderer _SR_刀光;
    public Color _二阶段刀光颜色;
    public SpriteRenderer _SR_黑影特效;
    public bool _是生翼状态;
    public C_特效_残影残留_小黄龙Pro _C_特效_残影残留;
    public bool _可以转阶段_2 = true;
    public float _生翼_透明度 = 0.8f;
    public override void Init()
    {
        // Init runs once: a repeat call only logs and returns, so states and the death handler are
        // not registered twice.
        if (_已经进入初始化)
        {
            Debug.Log(this.name + ">>已经初始化！");
            return;
        }
        Debug.Log($"初始化<<{this.name}>>开始");

        _已经进入初始化 = true;

        _Data.F_重置死亡状态();
        _Data.F_显示();
       
        _Data._StartDrag = _Data._Mono组件._Rb2D.drag;

        // States are registered here before ChangeState below, which switches into one of them.
        F_添加状态();

        // The spawn-charge variant hides the model and shadow (alpha 0) and opens in the 攻击 state
        // instead of 站立.
        if (_生成时候蓄力攻击)
        {
            _Data._Mono组件._SR_Model.SetAlpha(0);
            _Data._Mono组件._SR_影子.SetAlpha(0);
            ChangeState(EnemyStateName_Type.攻击);
        }
        else
        {
            ChangeState(EnemyStateName_Type.站立);
        }


        // The meeting dialogue is triggered only when F_判断对话 does not return true; then, after 0.2
        // seconds, play is halted via GameManager._CanPlay and the dialogue starts.
        if (MyDataManager.Instance.F_判断对话((int)_对话类型_见面)==true)
        {
           
        }
        else
        {
            BELTELIO_TimerManager.Instance.AddTimer(gameObject, 0.2f, () =>
            {
                GameManager._CanPlay = false;
                UIManager.Instance.F_触发对话(this._对话类型_见面);
            });
        }


        Debug.Log($"初始化<<{this.name}>>结束");
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);

        F_播放BossBGM();

    }

    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击(15).Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_赤尻马猴_攻击().Init(_Data));

        // The 生翼 variant blocks the phase-2 switch, recolours the blade light and shows the black
        // shadow at _生翼_透明度 (0.8 by default).
        if (_是生翼状态)
        {
            _可以转阶段_2 = false;

            _SR_刀光.color = _二阶段刀光颜色;
            _SR_黑影特效.gameObject.SetActive(true);
            _SR_黑影特效.SetAlpha(_生翼_透明度);
        }
        else 
        {
            _SR_黑影特效.gameObject.SetActive(false);
        }

        // Stops the afterimage effect when the boss dies.
        this._Boss死亡 += () =>
        {
            _C_特效_残影残留.F_停止生成();
        };
    }

    /// <summary>
    /// This only sets the flag read by Init, so it must be called before Init to take effect.
    /// </summary>
    public void F_特殊调用1()
    {
        _生成时候蓄力攻击 = true;
    }

    private void Start()
    {

    }

    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_无敌)
        {
            return;
        }
        base.BeAttack(attackInfo);
    }
}
