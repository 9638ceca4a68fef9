/*
 * Boss AI for 寅虎. It registers five FSM states and routes each incoming hit through one of three
 * paths. While pinned and not downed or dead, the hit gets the player's buff bonuses and may end
 * the pin with a counterattack. While the pursuit state holds the 磐石 window open, the boss takes
 * 30% damage and counterattacks at once. Otherwise it takes a normal hit with a flash, stagger
 * build-up and knockback. Every path floors health at 99 and then treats 100 or less as a kill,
 * granting experience. The stealth flag is cleared by F_触发隐身 and set again 35 seconds later.
 */
using BELTELIO;
using UnityEngine;



/// <summary>
/// 寅虎_AI
/// </summary>
public class EnemyAI_寅虎 : EnemyAI_Boss
{

    /// <summary>
    /// Backing field for the _阵营 override below, starting at 2.
    /// </summary>
    protected int _m阵营 = 2;

    /// <summary>
    /// 可以磐石
    /// </summary>
    public bool _可以磐石;
    /// <summary>
    /// 触发磐石
    /// </summary>
    public bool _触发磐石;

    /// <summary>
    /// While true, a hit taken during pinning ends the pin and counterattacks. F_触发隐身 clears it,
    /// and an Invoke sets it again.
    /// </summary>
    [HideInInspector]
    public bool _可以隐身 = true;

    /// <summary>
    /// 当前磐石能量
    /// </summary>
    public int _磐石能量;

    /// <summary>
    /// 非受击死亡状态_定身中被攻击
    /// </summary>
    public bool _非受击死亡状态_定身中被攻击 ;

    public GameObject _GO_蓄力特效_Prefab;


    public GameObject _GO_磐石特效_Prefab;

    public GameObject _GO_蓄力下劈特效_Prefab;

    /// <summary>
    /// Fixed stagger duration for this boss, used instead of the base value.
    /// </summary>
    public override float _受击僵直时长 => 2.85f;
 

    public override Enum_对话 _对话类型_见面 => Enum_对话.寅虎前置对话;
    public override Enum_对话 _对话类型_死亡 => Enum_对话.击败寅虎对话;

    public override int _阵营
    {
        get
        {
            return _m阵营;
        }
        set
        {
            this._m阵营 = value;
        }
    }



    /// <summary>
    /// 追击 and 攻击 use 寅虎-specific states, and the other three use the shared boss states. Each is
    /// initialised with this AI's _Data.
    /// </summary>
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyStat_寅虎_追击().Init(this._Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_寅虎_攻击().Init(this._Data));
    }



    /// <summary>
    /// The state changes to false now and back to true after 35 seconds through F_设置可以隐身. Calling
    /// it again adds another pending Invoke.
    /// </summary>
    public void F_触发隐身()
    {
        _可以隐身 = false;
        Invoke(nameof(F_设置可以隐身), 35);
    }

    public void F_设置可以隐身()
    {
        _可以隐身 = true;
    }

    public override void BeAttack(AttackInfo attackInfo)
    {
      

        // Pinned path, taken only when pinned and the current state is neither 倒地 nor 死亡.
        if (_FSM.currStateName != EnemyStateName_Type.倒地 && _FSM.currStateName != EnemyStateName_Type.死亡 && _Is被定)
        {
            Debug.Log(string.Format("<<{0}>>_Is被定前_被攻击<<{1}>>", this.name, attackInfo.atk_生命));

            // Flat bonus first, then multiplier. For example, atk 10, buff 1402 = 5 and buff 1403
            // = 0.2 give (10 + 5) × 1.2 = 18.
            attackInfo.atk_生命 = attackInfo.atk_生命 + BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1402);
            attackInfo.atk_生命 = attackInfo.atk_生命 * (1 + BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1403));

            _Data._Curr生命 -= attackInfo.atk_生命;
            // Health is floored at 99 and the next check kills at 100 or less. For example, 150 −
            // 60 gives 90, which becomes 99, so the boss dies on that hit.
            if (_Data._Curr生命 <= 99)
            {
                _Data._Curr生命 = 99;
            }

            _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);


            if (_Data._Curr生命 <= 100)
            {
                BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
                ChangeState(EnemyStateName_Type.死亡);
            }
            else
            {
                // Only while stealth is allowed does the hit end the pin, mark the flag and switch
                // to attack. Otherwise the boss stays pinned with no state change.
                if (_可以隐身)
                {
                    _非受击死亡状态_定身中被攻击 = true;
                    F_定身结束();
                    ChangeState(EnemyStateName_Type.攻击);
                }
            }
        }
        else
        {
            // The pursuit state sets _可以磐石. Here the boss takes 30% of the raw damage with no
            // player buffs, sets _触发磐石, clears stagger and goes straight to attack.
            if (_可以磐石)
            {
                _触发磐石 = true;
                _Data._Curr生命 -= attackInfo.atk_生命*0.3f;
                if (_Data._Curr生命 <= 99)
                {
                    _Data._Curr生命 = 99;
                }

                _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);

                if (_Data._Curr生命 <= 100)
                {
                    BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
                    ChangeState(EnemyStateName_Type.死亡);
                }
                else
                {
                    _Data._Curr僵直数值 = 0;

                    ChangeState(EnemyStateName_Type.攻击);
                }
            }
            else
            {
                // Dead or 虚幻 targets ignore the hit entirely, with no flash or knockback.
                if (_Data._Is死亡)
                {
                    return;
                }
                if (_Data._Is虚幻)
                {
                    return;
                }

                // This is reached while pinned only if the state is 倒地 or 死亡, because the first
                // branch took every other pinned case. The same buffs are applied.
                if (_Is被定)
                {
                    Debug.Log(string.Format("<<{0}>>_Is被定前_被攻击<<{1}>>", this.name,attackInfo.atk_生命));
                    attackInfo.atk_生命 = attackInfo.atk_生命 + BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1402);
                    attackInfo.atk_生命 = attackInfo.atk_生命 * (1 + BELTELIO_MonoSingleton<MyDataManager>.Instance.F_Get_PlayerLevel_BuffVal(1403));
                }
                

                Debug.Log(string.Format("<<{0}>>被攻击<<{1}>>", this.name, attackInfo.atk_生命));
                // Drag is restored, and the hit origin and force are stored for the knockback
                // direction below.
                _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
                _BeAttack_Pos = attackInfo.atk_Pos;
                _BeAttack_击退力度 = attackInfo.atk_击退力度;
                // Any running flash coroutine is stopped so that only one flash runs at a time.
                if (_Cor_受击变色 != null)
                {
                    StopCoroutine(_Cor_受击变色);
                }
                _Cor_受击变色 = StartCoroutine(Cor_受击变色());

                _Data._Curr生命 -= attackInfo.atk_生命;
                if (_Data._Curr生命 <= 99)
                {
                    _Data._Curr生命 = 99;
                }

                _Data.F_设置UI血量(_Data._Curr生命, _Data._MaxHP);

                if (_Data._Curr生命 <= 100)
                {
                    BELTELIO_MonoSingleton<GameManager>.Instance.F_获得经验(_Data._击杀经验值);
                    ChangeState(EnemyStateName_Type.死亡);
                }
                else
                {
                    // Stagger builds per hit, and the threshold grows each time it breaks. For
                    // example, with a max of 100 and growth of 50, reaching 100 enters 受击 and the
                    // next break needs 150.
                    _Data._Curr僵直数值 += attackInfo.atk_僵直;
                    if (_Data._Curr僵直数值 >= _Data._Max僵直数值)
                    {
                        _Data._Curr僵直数值 = 0;
                        _Data._Max僵直数值 += _Data._僵直数值增长;

                        ChangeState(EnemyStateName_Type.受击);
                    }
                    else
                    {
                        // Knockback is horizontal only, at 0.8 of the hit force, pushing away from
                        // the attacker. An equal x pushes toward −1.
                        _Data._Mono组件._Rb2D.velocity = 0.8f * _BeAttack_击退力度 * new Vector2(((this.transform.position.x - _BeAttack_Pos.x) > 0 ? 1 : -1), 0);
                    }
                }
            }
        }
    }



}
