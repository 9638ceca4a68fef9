/*
 * Defines a boss enemy and its attack state. The MonoBehaviour registers its states and puts
 * itself on physics layer 3 while airborne and layer 6 otherwise. It ignores hits while airborne
 * and stops its collision handlers from touching drag or velocity while a dash combo runs. On each
 * entry the attack state picks one numbered combo and runs it as a chain of coroutines, each step
 * setting damage, knockback, aim, velocity and a wait. At the end it switches to standing. OnExit
 * restores drag, trails, flags and layer collisions, so an interrupted combo leaves nothing
 * switched on.
 */
using System.Collections;
using System.Collections.Generic;
using BELTELIO;
using UnityEngine;

public class EnemyAI_小黄龙 : EnemyAI_Boss
{
    /// <summary>
    /// Backing field for _空中. Always write through the property so the physics layer changes with
    /// it.
    /// </summary>
    private bool _m空中;
    /// <summary>
    /// When set, the attack state uses _固定出招序号 in place of a random pick. A fixed 9 still goes
    /// through the cooldown check, so it can be replaced by 10.
    /// </summary>
    public bool _开启固定出招;
    public int _固定出招序号 = 1;
    public TrailRenderer _TR_拖尾_1;
    public TrailRenderer _TR_拖尾_2;

    /// <summary>
    /// Set by the attack state for the whole of combo 9. While it is true, both collision handlers
    /// return at once and leave the dash velocity and drag untouched.
    /// </summary>
    [HideInInspector]
    public bool _冲刺中;

    public override Enum_对话 _对话类型_见面
    {
        get { return Enum_对话.小黄龙BOSS战前置对话; }
    }

    public override Enum_对话 _对话类型_死亡
    {
        get { return Enum_对话.打败小黄龙四妹对话; }
    }

    /// <summary>
    /// Only the attack state is specific to this enemy; the others are the shared boss states.
    /// Trails and flags are reset here, and _空中 goes through its setter so the object starts on
    /// layer 6.
    /// </summary>
    public override void F_添加状态()
    {
        _FSM.AddState(EnemyStateName_Type.站立, new EnemyState_Boss_站立().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.受击, new EnemyState_Boss_受击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.死亡, new EnemyState_Boss_死亡().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.追击, new EnemyState_Boss_追击().Init(_Data));
        _FSM.AddState(EnemyStateName_Type.攻击, new EnemyState_小黄龙_攻击().Init(_Data));

        _TR_拖尾_1.emitting = false;
        _TR_拖尾_2.emitting = false;
        _冲刺中 = false;
        _空中 = false;
    }

    /// <summary>
    /// Layer 3 while airborne, layer 6 otherwise. The attack state toggles collisions between layer
    /// 6 and layers 3 and 10, so these numbers must stay in step with those calls.
    /// </summary>
    public bool _空中
    {
        get => _m空中;
        set
        {
            _m空中 = value;
            if (_m空中 == true)
            {
                gameObject.layer = 3;
            }
            else
            {
                gameObject.layer = 6;
            }
        }
    }

    /// <summary>
    /// While airborne, every hit is dropped before the base class sees it.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
        if (_空中 == true)
        {
            return;
        }
        base.BeAttack(attackInfo);
    }

    /// <summary>
    /// Outside combo 9, any collision that still registers resets drag to _StartDrag. This can also
    /// slow the zero-drag dashes of other combos early.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (_冲刺中) return;
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }

    protected override void OnCollisionStay2D(Collision2D collision)
    {
        if (_冲刺中) return;
        // Touching the player zeroes velocity on every physics step of contact, so the boss cannot
        // keep pushing the player.
        if (collision.transform.CompareTag("Player"))
        {
            _Data._Mono组件._Rb2D.velocity = Vector2.zero;
        }
        _Data._Mono组件._Rb2D.drag = _Data._StartDrag;
    }
}

/// <summary>
/// Attack state for this boss. The coroutines share the aim fields and the hit detector on the
/// component, so each step must set damage and knockback before the animation frames that deal it.
/// </summary>
public class EnemyState_小黄龙_攻击 : EnemyState_Boss
{
    private EnemyAI_小黄龙 _Mono_小黄龙;

    private DataInfo_Enemy招式数值 单手突刺;

    private DataInfo_Enemy招式数值 步进二连;

    private DataInfo_Enemy招式数值 转身后摆;

    private DataInfo_Enemy招式数值 横扫二连;

    private DataInfo_Enemy招式数值 反身低扫;

    private DataInfo_Enemy招式数值 反手横扫;

    private DataInfo_Enemy招式数值 上挑;

    private DataInfo_Enemy招式数值 地面龙车;

    private DataInfo_Enemy招式数值 单手旋风斩;

    private DataInfo_Enemy招式数值 双手旋风斩;

    private DataInfo_Enemy招式数值 插刀磁暴;

    private DataInfo_Enemy招式数值 空中龙车;

    private DataInfo_Enemy招式数值 黄龙钻;

    private DataInfo_Enemy招式数值 丙击;

    private Vector2 _目标位置;
    private Vector2 _攻击方向;

    private float _EnterDrag;
    private int _攻击序号;

    /// <summary>
    /// Holds 1 to 10. Combo 11 is never drawn randomly and is reached only through the fixed index.
    /// </summary>
    private List<int> _出招序号表;

    /// <summary>
    /// Cooldown for combo 9. It is decremented on every entry, and a drawn 9 is allowed only once
    /// it has fallen below zero.
    /// </summary>
    private int _x次攻击内不会重复出升空;

    /// <summary>
    /// One sixth of the last dash's travel time, written by the dash steps and read when the next
    /// rise step is started.
    /// </summary>
    private float 剩余空中冲刺时间;

    public EnemyState_小黄龙_攻击()
    {
        // Overwritten on every entry by the random pick, so this starting value is never used for
        // a combo.
        _攻击序号 = 10;
        _出招序号表 = new List<int>
        {
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            9,
            10
        };
    }

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast requires data._Mono to be an EnemyAI_小黄龙 and throws otherwise.
        _Mono_小黄龙 = (EnemyAI_小黄龙)data._Mono;
        // Move data is looked up once here. Damage is later computed as the enemy's _Atk times
        // each move's coefficient.
        单手突刺 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14001);
        步进二连 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14002);
        转身后摆 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14003);
        横扫二连 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14004);
        反身低扫 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14005);
        反手横扫 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14006);
        上挑 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14007);
        地面龙车 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14008);
        单手旋风斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14009);
        双手旋风斩 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14010);
        插刀磁暴 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14011);
        空中龙车 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14012);
        黄龙钻 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14013);
        丙击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(14014);
        _x次攻击内不会重复出升空 = 3;
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;
        // Stopping first keeps a previous combo chain from running alongside the new one.
        _Data._Mono组件.StopAllCoroutines();
        _Mono组件.StartCoroutine(Cor_攻击());
    }

    public override void OnExit()
    {
        // Because all coroutines stop here, combo 9 and the dash steps may never reach their own
        // reset lines, so everything they switch on is restored below.
        _Data._Mono组件.StopAllCoroutines();
        _Mono_小黄龙._冲刺中 = false;
        _Mono_小黄龙._空中 = false;
        _Rb2D.drag = _EnterDrag;
        _Mono_小黄龙._TR_拖尾_1.emitting = false;
        _Mono_小黄龙._TR_拖尾_2.emitting = false;
        Physics2D.IgnoreLayerCollision(
            6, 3, false);
        Physics2D.IgnoreLayerCollision(
            6, 10, false);
    }

    public override void OnUpdate()
    {
    }

    private IEnumerator Cor_攻击()
    {
        // Cooldown trace, starting from 3: the counter reads 3, 2, 1 and 0 on the first four
        // entries, so a drawn 9 becomes 10. On the fifth entry it is -1, 9 is allowed and the
        // counter resets to 3, then is decremented to 2. Afterwards the next four entries cannot
        // produce 9 either.
        _攻击序号 = _出招序号表.GetRandom();
        if (_Mono_小黄龙._开启固定出招)
        {
            _攻击序号 = _Mono_小黄龙._固定出招序号;
        }

        if (_攻击序号 == 9)
        {
            if (_x次攻击内不会重复出升空 >= 0)
            {
                _攻击序号 = 10;
            }
            else
            {
                _x次攻击内不会重复出升空 = 3;
            }
        }

        _x次攻击内不会重复出升空 -= 1;
        // Each case yields on nested coroutines, so the steps run strictly in order. The state
        // changes to standing only after the whole chain ends. An index outside 1 to 11 changes
        // state at once.
        switch (_攻击序号)
        {
            case 1:
                yield return _Mono组件.StartCoroutine(
                    Cor_单手突刺_步进二连_转身后摆());
                break;
            case 2:
                yield return _Mono组件.StartCoroutine(
                    Cor_横扫二连_反身低扫());
                break;
            case 3:
                yield return _Mono组件.StartCoroutine(
                    Cor_正手_反手横扫_上挑());
                break;
            case 4:
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车());
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车_接_反手横扫());
                break;
            case 5:
                yield return _Mono组件.StartCoroutine(
                    Cor_单手旋风斩_二连());
                break;
            case 6:
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车());
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车_接_双手旋风斩());
                break;
            case 7:
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车());
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车_接_双手旋风斩());
                yield return _Mono组件.StartCoroutine(
                    Cor_单手旋风斩_二连());
                break;
            case 8:
                yield return _Mono组件.StartCoroutine(
                    Cor_丙击());
                break;
            case 9:
                // The dash flag and the layer-collision overrides stay on for the whole sequence.
                // Each rise call reads 剩余空中冲刺时间 when it starts, which is after the preceding dash
                // has stored its value.
                _Mono_小黄龙._冲刺中 = true;
                Physics2D.IgnoreLayerCollision(
                    6, 3, true);
                Physics2D.IgnoreLayerCollision(
                    6, 10, true);

                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_1_起手());
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(剩余空中冲刺时间));
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_3_空中冲刺());
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(剩余空中冲刺时间));
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_3_空中冲刺());
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(剩余空中冲刺时间));
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_3_空中冲刺());
                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(剩余空中冲刺时间));

                // Collisions are re-enabled before the slam. OnExit repeats this in case the chain
                // is interrupted.
                Physics2D.IgnoreLayerCollision(
                    6, 3, false);
                Physics2D.IgnoreLayerCollision(
                    6, 10, false);
                _Mono_小黄龙._冲刺中 = false;

                yield return _Mono组件.StartCoroutine(
                    Cor_插刀磁暴_空中龙车_四连_4_结束拍地());
                break;
            case 10:
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车());
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车_接_反手横扫());
                yield return _Mono组件.StartCoroutine(
                    Cor_黄龙钻_起手());
                yield return _Mono组件.StartCoroutine(
                    Cor_地面龙车_接_双手旋风斩());
                yield return _Mono组件.StartCoroutine(
                    Cor_单手旋风斩_二连());
                break;
            case 11:
                yield return _Mono组件.StartCoroutine(
                    Cor_黄龙钻_起手());
                break;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// Aims at the chase target and flips localScale.x to face it. If the target sits exactly on
    /// the boss, the normalized vector is zero: the boss faces -1 and any velocity built from it is
    /// zero.
    /// </summary>
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        var pos = (Vector2)_Mono.transform.position;
        _攻击方向 = (_目标位置 - pos).normalized;
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1,
            1, 1);
    }

    /// <summary>
    /// Timing is 0.65 + 0.55 + 0.2 + 1.05 + 0.1 + 0.55 = 3.1 s. Damage values are swapped in ahead
    /// of the sub-attacks that use them, and the boss re-aims before each lunge.
    /// </summary>
    private IEnumerator Cor_单手突刺_步进二连_转身后摆()
    {
        _Ani.Play("攻击_单手突刺_步进二连_转身后摆", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 单手突刺._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 单手突刺._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.65f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 步进二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 步进二连._击退力度;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.55f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 21;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.2f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 转身后摆._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 转身后摆._击退力度;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(1.05f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 38;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.1f));
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.55f));
    }

    /// <summary>
    /// Runs 0.15 + 0.6 + 0.75 + 0.58 = 2.08 s. The second coefficient pair is set before the 22
    /// lunge.
    /// </summary>
    private IEnumerator Cor_横扫二连_反身低扫()
    {
        _Ani.Play("攻击_横扫二连_反身低扫", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 横扫二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 横扫二连._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.15f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.6f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 22;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 反身低扫._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 反身低扫._击退力度;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.75f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.58f));
    }

    /// <summary>
    /// Starts with the 反手横扫 values and switches to 上挑 before the third lunge. Total wait is 1.75 s.
    /// </summary>
    private IEnumerator Cor_正手_反手横扫_上挑()
    {
        _Ani.Play("攻击_正手_反手横扫_上挑", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 反手横扫._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 反手横扫._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.2f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 26;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.45f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 24;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 上挑._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 上挑._击退力度;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.72f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.38f));
    }

    /// <summary>
    /// Two bursts of five 0.08 s pushes, with speeds 28, 25, 22, 19 and 16. Each push blends 10%
    /// from the previous aim toward the new one, so the heading lags a moving target. When the two
    /// unit vectors differ, the blend is slightly shorter than 1, which lowers the speed a little.
    /// </summary>
    private IEnumerator Cor_单手旋风斩_二连()
    {
        _Ani.Play("攻击_单手旋风斩_二连", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 单手旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 单手旋风斩._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.15f));

        var 起始速度 = 28f;
        var dir_1 = _攻击方向;
        for (int i = 0; i < 5; i++)
        {
            F_更新攻击方向();
            _Rb2D.velocity = Vector2.Lerp(dir_1, _攻击方向, 0.1f) *
                             (起始速度 - i * 3);
            dir_1 = _攻击方向;
            yield return _Data._Mono组件.StartCoroutine(
                Cor_用于子类延迟等待(0.08f));
        }

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.325f));
        起始速度 = 28f;
        dir_1 = _攻击方向;
        for (int i = 0; i < 5; i++)
        {
            F_更新攻击方向();
            _Rb2D.velocity = Vector2.Lerp(dir_1, _攻击方向, 0.1f) *
                             (起始速度 - i * 3);
            dir_1 = _攻击方向;
            yield return _Data._Mono组件.StartCoroutine(
                Cor_用于子类延迟等待(0.08f));
        }

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.325f));
    }

    /// <summary>
    /// After a 0.83 s wind-up, the boss dashes at 65 with zero drag to a point 2 units past the
    /// target. The travel time is distance / speed: a target 10 units ahead gives 12 / 65 ≈ 0.185
    /// s. Collisions between layers 6 and 3 are ignored only during the dash.
    /// </summary>
    private IEnumerator Cor_地面龙车()
    {
        _Ani.Play("攻击_地面龙车", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 地面龙车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 地面龙车._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.83f));

        F_更新攻击方向();
        Physics2D.IgnoreLayerCollision(
            6, 3, true);
        _Rb2D.drag = 0;
        var distance =
            Vector2.Distance((Vector2)_Mono组件.transform.position,
                _目标位置 + _攻击方向 * 2);
        var speed = 65f;
        _Rb2D.velocity = _攻击方向 * speed;
        var waitTime = distance / speed;

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(waitTime));

        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(
            6, 3, false);
        _Rb2D.velocity = _攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.25f));
    }

    /// <summary>
    /// Sets no damage of its own, so it hits with whatever the previous step left on the detector;
    /// in the combos shown, that is 地面龙车.
    /// </summary>
    private IEnumerator Cor_地面龙车_接_反手横扫()
    {
        _Ani.Play("攻击_地面龙车_接_反手横扫", 0, 0);
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.5f));
    }

    /// <summary>
    /// Six 0.12 s pushes at 28, 25.25, 22.5, 19.75, 17 and 14.25, with the same lagging aim blend
    /// as the single-hand spin. This is followed by a 0.5 s recovery.
    /// </summary>
    private IEnumerator Cor_地面龙车_接_双手旋风斩()
    {
        _Ani.Play("攻击_地面龙车_接_双手旋风斩", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 双手旋风斩._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 双手旋风斩._击退力度;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        var 起始速度 = 28f;
        var dir_1 = _攻击方向;
        for (int i = 0; i < 6; i++)
        {
            F_更新攻击方向();
            _Rb2D.velocity = Vector2.Lerp(dir_1, _攻击方向, 0.1f) *
                             (起始速度 - i * 2.75f);
            dir_1 = _攻击方向;
            yield return _Data._Mono组件.StartCoroutine(
                Cor_用于子类延迟等待(0.12f));
        }

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.5f));
    }

    /// <summary>
    /// Three lunges at 18 after a 0.25 s wind-up, for 1.5 s in total, all with the same damage
    /// values.
    /// </summary>
    private IEnumerator Cor_丙击()
    {
        _Ani.Play("攻击_柄击", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 丙击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 丙击._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.25f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.25f));
    }

    /// <summary>
    /// After a 1.5 s wind-up, the boss dashes at 45 toward a point 5.5 units past the target.
    /// Example: 22.5 units gives 0.5 s, so the stored value is about 0.083 s. This step waits three
    /// sixths (0.25 s), and the following rise waits two sixths under drag 3.
    /// </summary>
    private IEnumerator Cor_插刀磁暴_空中龙车_四连_1_起手()
    {
        _Ani.Play("攻击_插刀磁暴_空中龙车_四连_1_起手", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 插刀磁暴._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 插刀磁暴._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(1.5f));

        F_更新攻击方向();
        _Rb2D.drag = 0;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 空中龙车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 空中龙车._击退力度;
        var distance =
            Vector2.Distance((Vector2)_Mono组件.transform.position,
                _目标位置 + _攻击方向 * 5.5f);
        var speed = 45f;
        _Rb2D.velocity = _攻击方向 * speed;
        var waitTime = distance / speed;
        剩余空中冲刺时间 = waitTime / 6f;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(剩余空中冲刺时间 * 3));
    }

    /// <summary>
    /// Stops, holds for 0.4 s, lands (layer 6, hittable again), then dashes at 65 past the target.
    /// It stores a new sixth for the next rise.
    /// </summary>
    private IEnumerator Cor_插刀磁暴_空中龙车_四连_3_空中冲刺()
    {
        _Ani.Play("攻击_插刀磁暴_空中龙车_四连_3_空中冲刺", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 空中龙车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 空中龙车._击退力度;
        _Rb2D.velocity = Vector2.zero;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.4f));

        _Mono_小黄龙._空中 = false;
        _Rb2D.drag = 0;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        var distance =
            Vector2.Distance((Vector2)_Mono组件.transform.position,
                _目标位置 + _攻击方向 * 5.5f);
        var speed = 65f;
        _Rb2D.drag = 0;
        _Rb2D.velocity = _攻击方向 * speed;
        var waitTime = distance / speed;
        剩余空中冲刺时间 = waitTime / 6;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(剩余空中冲刺时间 * 3));
    }

    /// <summary>
    /// Drag 3 brakes the leftover dash motion for twice the stored sixth. Then the boss goes
    /// airborne on layer 3, where hits are ignored, and re-aims for 1.38 s. Drag stays at 3 until
    /// the next step sets it.
    /// </summary>
    private IEnumerator Cor_插刀磁暴_空中龙车_四连_2_冲刺后升空(float 冲刺剩余时间)
    {
        _Rb2D.drag = 3;
        _Ani.Play("攻击_插刀磁暴_空中龙车_四连_2_冲刺后升空", 0, 0);

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(冲刺剩余时间 * 2));

        _Mono_小黄龙._空中 = true;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.5f));
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.38f));
    }

    /// <summary>
    /// The dive targets a point 1 unit short of the target at speed 48. The airborne flag clears as
    /// the dive starts, so the boss can be hit during it. Drag is restored to the value captured on
    /// entry.
    /// </summary>
    private IEnumerator Cor_插刀磁暴_空中龙车_四连_4_结束拍地()
    {
        _Ani.Play("攻击_插刀磁暴_空中龙车_四连_4_结束拍地", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 空中龙车._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 空中龙车._击退力度;
        _Rb2D.velocity = Vector2.zero;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.38f));

        F_更新攻击方向();
        _Rb2D.drag = 0;
        var distance =
            Vector2.Distance((Vector2)_Mono组件.transform.position,
                _目标位置 + _攻击方向 * -1);
        var speed = 48f;
        _Rb2D.velocity = _攻击方向 * speed;
        var waitTime = distance / speed;
        _Mono_小黄龙._空中 = false;

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(waitTime));

        _Rb2D.drag = _EnterDrag;
        _Rb2D.velocity = _攻击方向 * 9;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.25f));
    }

    /// <summary>
    /// The trails are on only for the dash and the 0.1 s after it. Collisions with layers 3 and 10
    /// are ignored while the boss travels at 35 to a point 5 units past the target. OnExit turns
    /// trails and collisions back if the chain is cut short.
    /// </summary>
    private IEnumerator Cor_黄龙钻_起手()
    {
        _Ani.Play("攻击_黄龙钻", 0, 0);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 黄龙钻._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 黄龙钻._击退力度;

        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.4f));

        _Mono_小黄龙._TR_拖尾_1.emitting = true;
        _Mono_小黄龙._TR_拖尾_2.emitting = true;

        F_更新攻击方向();
        Physics2D.IgnoreLayerCollision(
            6, 3, true);
        Physics2D.IgnoreLayerCollision(
            6, 10, true);
        _Rb2D.drag = 0;
        var distance =
            Vector2.Distance((Vector2)_Mono组件.transform.position,
                _目标位置 + _攻击方向 * 5f);
        var speed = 35f;
        _Rb2D.velocity = _攻击方向 * speed;
        var waitTime = distance / speed;

        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(waitTime));

        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(
            6, 3, false);
        Physics2D.IgnoreLayerCollision(
            6, 10, false);
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.1f));

        _Mono_小黄龙._TR_拖尾_1.emitting = false;
        _Mono_小黄龙._TR_拖尾_2.emitting = false;
    }
}
