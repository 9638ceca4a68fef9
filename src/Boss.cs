/*
 * Runs a boss enemy through a finite state machine and handles its damage, stagger, death
 * sequence, health bar and boss music. EnemyAI_Boss creates one shared Enemy_StateData_Boss and
 * registers its states in Init. BeAttack applies damage and stagger and records the hit position
 * and knockback force. The state classes read those values through the shared data object to face,
 * slide or knock the boss back. The death state raises the boss's death events twice: once when
 * the defeat is recorded, and again after the fall animation, before the boss blinks and destroys
 * itself.
 */
using BELTELIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public abstract class EnemyAI_Boss : EnemyAI_Base, IBoss
{

    /// <summary>
    /// Both accessors rebuild the same pair of fields under the same flag, so _mData and _mDataBoss
    /// always point at one object, whichever accessor runs first.
    /// </summary>
    public Enemy_StateData_Boss _Data_Boss
    {
        get
        {
            if (_首次更新Data || _mDataBoss == null)
            {
                _首次更新Data = false;
                _mDataBoss = new Enemy_StateData_Boss(this);
                _mData = _mDataBoss;
            }
            return _mDataBoss;
        }
    }

    public override Enemy_StateData_Base _Data
    {
        get
        {
            if (_首次更新Data || _mData == null)
            {
                _首次更新Data = false;
                _mDataBoss = new Enemy_StateData_Boss(this);
                _mData = _mDataBoss;
            }
            return _mData;
        }
    }

    protected Enemy_StateData_Boss _mDataBoss;


    /// <summary>
    /// Guards Init so that states are not added and the meeting dialogue is not queued a second
    /// time.
    /// </summary>
    protected bool _已经进入初始化;

    public bool _开启Boss死亡UI { get; set; } = true;
    public virtual Enum_对话 _对话类型_见面 => Enum_对话.NULL;
    public virtual Enum_对话 _对话类型_死亡 => Enum_对话.NULL;


    /// <summary>
    /// 杀掉Boss时
    /// </summary>
    public event Action _Boss死亡 = () => { };
    /// <summary>
    /// Each event starts with an empty handler, so raising it with no subscribers does not throw.
    /// </summary>
    public event Action<Vector2> _Boss死亡_带位置 = (Vector2 a) => { };

    /// <summary>
    /// 杀掉Boss，播放完死亡动画后
    /// </summary>
    public event Action _Boss死亡_消失后 = () => { };
    public event Action<Vector2> _Boss死亡_带位置_消失后 = (Vector2 a) => { };


    public abstract void F_添加状态();
    public override void Init()
    {
        if (_已经进入初始化)
        {
            Debug.Log(name + ">>已经初始化！");
            return;
        }

        Debug.Log("初始化<<" + name + ">>开始");
        _已经进入初始化 = true;

        // Forces the lazy data object to be created before anything reads from it.
        _ = _Data;

        _Data.F_重置死亡状态();
        _Data.F_显示();
        _Data._StartDrag = _Data._Mono组件._Rb2D.drag;

        // States must be registered before the first ChangeState, or there would be no 站立 state to
        // enter.
        F_添加状态();
        ChangeState(EnemyStateName_Type.站立);

        // The meeting dialogue is only scheduled when the data manager reports it has not been
        // played. The 0.2 second delay stops player input and then opens the dialogue.
        if (!MyDataManager.Instance.F_判断对话((int)_对话类型_见面))
        {
            BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(gameObject, 0.2f, () =>
            {
                GameManager._CanPlay = false;
                UIManager.Instance.F_触发对话(_对话类型_见面, null);
            }, 0f, BELTELIO_UpdateTimeMode.默认, 1);
        }

        Debug.Log("初始化<<" + name + ">>结束");
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);

        // Deferring by one frame makes the boss music call run after the current frame's other
        // start-up work.
        StartCoroutine(Cor_延迟播放BGM());
        Debug.LogWarning($"{name}生命值>>{_Data._Curr生命}");
    }

    IEnumerator Cor_延迟播放BGM()
    {
        yield return null;
        F_播放BossBGM();
    }



    /// <summary>
    /// The hit is ignored while dead or 虚幻. Damage comes before stagger, so a killing blow returns
    /// early and never staggers or knocks back.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_Data._Is死亡) return;
        if (_Data._Is虚幻) return;

        //illustrate：如果被定住就追加“固定的生命伤害”
        if (_Is被定)
        {
            Debug.Log($"<<{name}>>_Is被定前_被攻击<<{attackInfo.atk_生命}>>");

            // Example of the frozen-target bonus: a 10 damage hit, with buff 1402 at 5 and buff
            // 1403 at 0.2, becomes (10 + 5) × 1.2 = 18.
            attackInfo.atk_生命 += MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1402);//技能效果 附加对定身的伤害
            attackInfo.atk_生命 = attackInfo.atk_生命 * (1f + MyDataManager.Instance.F_Get_PlayerLevel_BuffVal(1403));//技能效果 增加输出
        }

        Debug.Log($"<<{name}>>被攻击<<{attackInfo.atk_生命}>>");
      

        // Resets drag to its starting value, so the knockback velocity set below is slowed
        // normally.
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;

        // The 受击, 死亡 and 攻击 states read these two values to choose a facing and a slide direction.
        _BeAttack_Pos = attackInfo.atk_Pos;
        _BeAttack_击退力度 = attackInfo.atk_击退力度;

        // Restarts the colour flash on every hit instead of running overlapping flashes.
        if (_Cor_受击变色 is not null)
            StopCoroutine(_Cor_受击变色);
        _Cor_受击变色 = StartCoroutine(Cor_受击变色());

        _Data._Curr生命 -= attackInfo.atk_生命;
        _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);
        if (_Data._Curr生命 <= 0)
        {
            GameManager.Instance.F_获得经验(_Data._击杀经验值);

            ChangeState(EnemyStateName_Type.死亡);
            return;
        }


        //aim：僵直数值
        if (attackInfo.atk_有僵直)
        {
            // Example: with a max of 100, a current value of 90 and a hit adding 15, the total
            // reaches 105. It resets to 0, the max grows by _僵直数值增长, and the boss enters 受击. Each
            // stagger therefore makes the next one harder to reach.
            _Data._Curr僵直数值 += attackInfo.atk_僵直;
            if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
            {
                _Data._Curr僵直数值 = 0;
                _Data._Max僵直数值 += _Data._僵直数值增长;

                ChangeState(EnemyStateName_Type.受击);
            }
            else
            {
                // Below the threshold, the boss is only pushed horizontally away from the
                // attacker's x, at 0.8 of the knockback force.
                _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(transform.position.x > _BeAttack_Pos.x ? 1 : -1, 0f);
            }
        }
    }

    public virtual void F_播放BossBGM()
    {
        Debug.LogError("F_播放BossBGM");
        AudioManager.Instance.F_Play_BGM_云宫迅音_战斗();
    }

    public virtual void F_关闭BossBGM()
    {
        Debug.LogError("F_关闭BossBGM");
        AudioManager.Instance.F_Play_BGM_黑神话_悟空();
    }

    public void F_Action_Boss死亡() { _Boss死亡(); _Boss死亡_带位置(this.transform.position); }

    public void F_Action_Boss死亡_消失后() { _Boss死亡_消失后(); _Boss死亡_带位置_消失后(this.transform.position); }



    /// <summary>
    /// Any contact restores the starting drag.
    /// </summary>
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }
    protected virtual void OnCollisionStay2D(Collision2D collision)
    {
        // While touching the player, the boss's velocity is zeroed every physics step, so it does
        // not keep sliding into or pushing the player.
        if (collision.transform.CompareTag("Player"))
        {
            _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        }

        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }


    #region 血条管理
    /// <summary>
    /// Removes the health bar, switches the music back and destroys the separate movement-target
    /// object, which is not a child destroyed along with the boss.
    /// </summary>
    protected override void OnDestroy()
    {
        F_删除血条();
        F_关闭BossBGM();

        if (_Data._Mono组件._Tsf_移动目标 != null)
        {
            Destroy(_Data._Mono组件._Tsf_移动目标.gameObject);
        }
    }

    public void F_删除血条()
    {
        // Clearing the field makes repeat calls harmless. The death coroutine calls this, and
        // OnDestroy calls it again.
        if (_Data_Boss._UI_BossHP != null)
        {
            Destroy(_Data_Boss._UI_BossHP.gameObject);
            _Data_Boss._UI_BossHP = null;
        }
    }



    #endregion
    #region 父类

    /// <summary>
    /// These empty overrides stop the base hide, show, reset and LateUpdate behaviour from running
    /// for bosses.
    /// </summary>
    public override void F_隐藏()
    {
    }

    public override void F_显示()
    {
    }

    public override void F_重置()
    {
    }

    protected override void LateUpdate()
    {
    }


    #endregion

}



/// <summary>
/// 特化的状态方法
/// </summary>
public class EnemyState_Boss : EnemyState_Base
{
    protected EnemyAI_Boss _Mono_Boss;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);

        // The cast throws if a state is initialised with data whose owner is not an EnemyAI_Boss.
        _Mono_Boss = (EnemyAI_Boss)data._Mono;
        return this;
    }
}
#region 无基类的状态
public class EnemyState_Boss_受击 : EnemyState_Boss
{
    public int _AniID_受击 = Animator.StringToHash("受击");

    public override void OnEnter()
    {
        _Ani.Play(_AniID_受击);
        // Faces toward the attacker: scale x is +1 when the hit came from the right, -1 otherwise.
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1f, 1f);
        _Timer = _Mono._受击僵直时长;
    }
    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0f)
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }
    }
}

public class EnemyState_Boss_攻击 : EnemyState_Boss
{
    private float _EnterDrag;

    public override void OnEnter()
    {
        // Saves drag on entry, so OnExit can restore it after an attack animation changes it.
        _EnterDrag = _Rb2D.drag;

        // Stops every coroutine on the enemy, including any hit-flash or move routine, before the
        // new attack begins.
        _Data._Mono组件.StopAllCoroutines();
        // The move controller returns an animation state name. If layer 0 has no such state, the
        // boss falls back to standing instead of freezing.
        var ss = _Mono组件._Enemy出招控制器.F_获得一个招式();
        var aniID = Animator.StringToHash(ss);
        if (_Ani.HasState(0, aniID))
        {
            _Ani.Play(aniID, 0, 0f);//一定要播放第0层,不然播的是受击层
        }
        else
        {
            _Mono.ChangeState(EnemyStateName_Type.站立);
        }

    }
    /// <summary>
    /// Undoes changes an attack may have made: the object layer, body type, collider, drag and the
    /// ignored collisions between layer 6 and layers 3 and 10.
    /// </summary>
    public override void OnExit()
    {
        _Mono组件.gameObject.layer = 6;

        _Data._Mono组件.StopAllCoroutines();
        _Rb2D.bodyType = RigidbodyType2D.Dynamic;
        _Mono组件._Co2D_自身碰撞器.enabled = true;
        _Rb2D.drag = _EnterDrag;


        Physics2D.IgnoreLayerCollision(6, 3, false);
        Physics2D.IgnoreLayerCollision(6, 10, false);
    }
}

public class EnemyState_Boss_死亡 : EnemyState_Boss
{
    public int _AniID_受击 = Animator.StringToHash("受击");
    /// <summary>
    /// 死亡后等待时间
    /// </summary>
    protected float _死亡后等待时间 = 2f;

    public EnemyState_Boss_死亡()
    {
    }

    public EnemyState_Boss_死亡(float 死亡后等待时间)
    {
        this._死亡后等待时间 = 死亡后等待时间;
    }
    /// <summary>
    /// Marks the boss dead at once, so BeAttack ignores further hits. The defeat is recorded and
    /// the death events raised either right away, or after the victory UI and any unplayed death
    /// dialogue close. The fall animation runs in parallel either way.
    /// </summary>
    public override void OnEnter()
    {
        _Data._Is死亡 = true;

        if (_Mono_Boss._开启Boss死亡UI)
        {
            UIManager.Instance.F_显示得胜(_Mono组件._EnemyID, () =>
            {
                if (!MyDataManager.Instance.F_判断对话((int)_Mono_Boss._对话类型_死亡))
                {
                    UIManager.Instance.F_触发对话(_Mono_Boss._对话类型_死亡, () =>
                    {
                        MyDataManager.Instance.F_击败Boss((int)_Mono组件._EnemyID);
                        _Mono_Boss.F_Action_Boss死亡();
                    });
                }
                else
                {
                    MyDataManager.Instance.F_击败Boss((int)_Mono组件._EnemyID);
                    _Mono_Boss.F_Action_Boss死亡();
                }
            });
        }
        else
        {
            MyDataManager.Instance.F_击败Boss((int)_Mono组件._EnemyID);
            _Mono_Boss.F_Action_Boss死亡();
        }


        _Mono.StartCoroutine(Cor_死亡());
    }

    /// <summary>
    /// Takes about 0.5 + _死亡后等待时间 + 1 seconds in total. The last second is 5 blinks of 0.1 second
    /// off and 0.1 second on. After that, the object is destroyed and OnDestroy cleans up the
    /// health bar and music.
    /// </summary>
    protected virtual IEnumerator Cor_死亡()
    {

        _Mono组件._Co2D_自身碰撞器.enabled = false;

        _Mono_Boss.F_删除血条();

        _Ani.Play(_AniID_受击);
        // Slides the body away from the attacker at speed 10 for half a second. If the attacker's
        // x equals the boss's, the normalized vector is zero and the body does not move.
        _Rb2D.velocity = 10f * new Vector2(_Mono.transform.position.x - _Mono._BeAttack_Pos.x, 0).normalized;
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1f, 1f);

        yield return new WaitForSeconds(0.5f);

        _Rb2D.velocity = Vector2.zero;

        _Ani.Play("倒地");
        yield return new WaitForSeconds(_死亡后等待时间);

        _Mono_Boss.F_Action_Boss死亡_消失后();

        WaitForSeconds t1 = new WaitForSeconds(0.1f);
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);

            yield return t1;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return t1;

        }

        yield return null;

        GameObject.Destroy(_Mono.gameObject);
    }
    public override void OnExit()
    {

    }

    public override void OnUpdate()
    {

    }
}

#endregion
#region 有基类的状态

public class EnemyState_Boss_站立 : EnemyState_Boss
{
    public int _AniID_站立 = Animator.StringToHash("站立");

    /// <summary>
    /// These defaults are replaced in Init by the data's standing-time range.
    /// </summary>
    protected float _1 = 0.7575777f;
    protected float _2 = 1.8114514f;



    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        F_计算攻击欲望();
        return this;
    }

    public virtual void F_计算攻击欲望()
    {
        _1 = _Data._站立时间_x;
        _2 = _Data._站立时间_y;
    }


    public override void OnEnter()
    {
        _Ani.Play(_AniID_站立);
        _Rb2D.velocity = Vector2.zero;
        // The wait is a random float between _1 and _2.
        _Timer = UnityEngine.Random.Range(_1, _2);
    }



    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0f)
        {
            if (_Data._视野范围有敌人)
            {
                ChangeState(EnemyStateName_Type.追击);
                return;
            }

            // If nothing is in view, re-requests 站立 so another random wait is drawn.
            ChangeState(EnemyStateName_Type.站立);
        }

    }
}
public class EnemyState_Boss_追击 : EnemyState_Boss
{
    public int _AniID_站立 = Animator.StringToHash("站立");
    public int _AniID_移动 = Animator.StringToHash("移动");

    /// <summary>
    /// Each chase entry lasts one _间隔 step. Repeated entries are counted, and attacks are triggered
    /// once the count passes a random threshold.
    /// </summary>
    protected Vector2 _MoveDirSpeed;
    protected float _MoveSpeed = 8f; //移动速度
    protected float 期望 = 5f;

    protected int _累计追击判定次数;
    protected int _判断X次后出手;

    protected float _间隔 = 0.2f;//Timer计算的间隔
    protected int _1 = 5; //追击时间判定次数_X
    protected int _2 = 10; //追击时间判定次数_Y

    public EnemyState_Boss_追击()
    {

    }
    public EnemyState_Boss_追击(float moveSpeed)
    {
        _MoveSpeed = moveSpeed;
    }

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data); F_计算攻击欲望(); return this;
    }

    public void F_计算攻击欲望()
    {
        // Converts chase time into 0.2 second steps. Example: with a range of 1.0 to 2.0 seconds,
        // _1 = 6 and _2 = 11. The integer Random.Range excludes the upper bound, so the threshold
        // is 6 to 10.
        _1 = (int)(_Data._追击时间_x / _间隔) + 1;
        _2 = (int)(_Data._追击时间_y / _间隔) + 1;
        _累计追击判定次数 = 0;
        _判断X次后出手 = UnityEngine.Random.Range(_1, _2);
    }


    public override void OnEnter()
    {
        _累计追击判定次数++;


        var startPos = _Mono.transform.position;
        var targetPos = _Data._Pos_追击目标位置;

        _Timer = _间隔;
        _Mono.transform.localScale = new Vector3(targetPos.x > startPos.x ? +1 : -1, 1f, 1f);

        // Within 6 units, the boss only turns and idles this step. The movement target is not
        // moved.
        if (Vector2.Distance(startPos, targetPos) < 6)
        {
            _Ani.Play(_AniID_站立);
            _MoveDirSpeed = Vector2.zero;
            return;
        }
        else
        {
            _Ani.Play(_AniID_移动);
        }

        // The destination is 3 to 5 units short of the target on the boss's side, with up to 0.5
        // units of vertical jitter. This stops the boss short of the target instead of on top of
        // it.
        var 终点位置 = (Vector2)targetPos + new Vector2((targetPos.x < startPos.x ? 1 : -1) * UnityEngine.Random.Range(3f, 5f), UnityEngine.Random.Range(-0.5f, 0.5f));

        var moveDir = (终点位置 - (Vector2)startPos).normalized;
        _MoveDirSpeed = (moveDir) * _MoveSpeed;

        _Mono组件._Tsf_移动目标.transform.position = 终点位置;
    }


    public override void OnExit()
    {


    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;

        if (_Timer > 0)
        {
            // Eases velocity toward the chosen speed during the step.
            _Rb2D.velocity = Vector2.Lerp(_Rb2D.velocity, _MoveDirSpeed, Time.deltaTime * 10.9f);
        }
        else
        {
            if (F_判断出手())
            {
                _Mono.ChangeState(EnemyStateName_Type.攻击);
            }
            else
            {
                _Mono.ChangeState(EnemyStateName_Type.追击);
            }
        }
    }

    //aim：根据欲望值_出手判断
    private bool F_判断出手()
    {
        // The check is strictly greater, so a threshold of 6 needs a seventh entry. The counter
        // and a new threshold are reset right after an attack.
        if (_累计追击判定次数 > _判断X次后出手)
        {
            _累计追击判定次数 = 0;
            _判断X次后出手 = UnityEngine.Random.Range(_1, _2);
            return true;
        }
        return false;
    }
}


#endregion
#region 数据类

/// <summary>
/// 修改这个类之前先看看父类某方法被重载的部分还生效不
/// </summary>
public class Enemy_StateData_Boss : Enemy_StateData_Base
{
    public ItemUI_BossHP _UI_BossHP;

    public bool _Is飞升;//提升三维的布尔

    public Enemy_StateData_Boss(EnemyAI_Boss mono) : base(mono)
    {
    }

    /// <summary>
    /// Once the player has been spotted, this latch never clears, so the boss keeps chasing after
    /// the player leaves view.
    /// </summary>
    private bool _已经发现玩家;
    public override bool _视野范围有敌人
    {
        get
        {
            //一旦发现过玩家就一直视为发现
            if (_已经发现玩家) { return true; }

            if (_Mono组件._视野范围._范围内发现敌人)
            {
                _已经发现玩家 = true;
                return true;
            }

            return false;
        }
    }

    public override Vector3 _Pos_追击目标位置
    {
        get
        {
            if (_Mono组件._视野范围._范围内发现敌人)
            {
                return _Mono组件._视野范围._目标位置;
            }

            // Without a target in view, the boss chases the player's current position.
            return GameManager.Instance._PC.transform.position;
        }
    }


    public override void F_获取血条UI()
    {
        _UI_BossHP = UIManager.Instance.F_Get_ItemUI_BossHP();
        // The bar starts hidden and becomes visible on the first F_设置UI血量 call with the default
        // visibility.
        _UI_BossHP._可见性 = false;
        _UI_BossHP.F_SetVal(_Curr生命, _MaxHP);
        _UI_BossHP.F_设置名字(_Mono组件._EnemyID.ToString());
    }
    public override void F_设置UI血量(float currHP, float maxHP, bool _可见性 = true)
    {
        if (_UI_BossHP == null) return;
        _UI_BossHP._可见性 = _可见性;
        // When hidden, the displayed value is left unchanged.
        if (_可见性) _UI_BossHP.F_SetVal(currHP, maxHP);
    }


}
#endregion
