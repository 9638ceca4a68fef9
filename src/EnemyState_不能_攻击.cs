/*
 * Attack state for the boss driven by EnemyAI_不能. On entry it starts one coroutine, F_攻击, which
 * picks a numbered combo from a pool, chains move coroutines, and then hands control back to the
 * 站立 state. Each move coroutine plays an animation and copies its damage and knockback from move
 * data into the shared hit checker. It then drives the Rigidbody2D velocity toward the chase
 * target between timed waits. Moves started through F_开始招式 are remembered, so OnExit can stop them
 * along with the combo. The first combo after health falls under 55% is replaced by a one-time
 * phase transition that widens the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class EnemyState_不能_攻击 : EnemyState_Boss
{
    /// <summary>
    /// Cast of the state data's _Mono, used to raise and clear the boss's stance and
    /// invulnerability flags.
    /// </summary>
    private EnemyAI_不能             _Mono_不能;
    /// <summary>
    /// Move data looked up once by numeric id in Init. Each move multiplies the boss's _Atk by one
    /// of these coefficients and copies its knockback into the hit checker.
    /// </summary>
    private DataInfo_Enemy招式数值    三连拳_1_2;
    private DataInfo_Enemy招式数值    上勾拳;
    private DataInfo_Enemy招式数值    二连掌_1;
    private DataInfo_Enemy招式数值    二连掌_2;
    private DataInfo_Enemy招式数值    二连翻滚;
    private DataInfo_Enemy招式数值    冲拳;
    private DataInfo_Enemy招式数值    回旋踢;
    private DataInfo_Enemy招式数值    膝顶;
    private DataInfo_Enemy招式数值    街舞;
    private DataInfo_Enemy招式数值    跳砸;
    private DataInfo_Enemy招式数值    攻击架势;

    private Vector2 _目标位置;
    private Vector2 _攻击方向;

    /// <summary>
    /// _Cor_攻击 holds the whole combo and _Cor_招式 the latest step. Both are kept because a step
    /// started with its own StartCoroutine keeps running when only the combo that yields on it is
    /// stopped.
    /// </summary>
    private Coroutine _Cor_攻击;
    private Coroutine _Cor_招式;
    private float     _EnterDrag;

    private int                 _攻击序号     = 1;
    /// <summary>
    /// True until the phase transition has run. Every combo also reads it: false unlocks the longer
    /// follow-ups.
    /// </summary>
    private bool                _可以转阶段_2 = true;
    /// <summary>
    /// Fraction of _MaxHP below which the transition fires. With _MaxHP 200, it runs once current
    /// health is under 110.
    /// </summary>
    private float               _血量百分比_2 = 0.55f;
    /// <summary>
    /// Combo ids for the random pick. The transition appends 10, 10, 11, 12 and 13, so afterwards
    /// 10 fills two of the twelve entries.
    /// </summary>
    private List<int>           _出招序号表   = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };


    /// <summary>
    /// Reads move data before base initialisation. The cast requires the owning enemy to be an
    /// EnemyAI_不能.
    /// </summary>
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        _Mono_不能 = (EnemyAI_不能)data._Mono;

        三连拳_1_2 = MyDataManager.Instance._SOData_Enemy.F_招式数值(9001);
        上勾拳     = MyDataManager.Instance._SOData_Enemy.F_招式数值(9002);
        二连掌_1   = MyDataManager.Instance._SOData_Enemy.F_招式数值(9003);
        二连掌_2   = MyDataManager.Instance._SOData_Enemy.F_招式数值(9004);
        二连翻滚   = MyDataManager.Instance._SOData_Enemy.F_招式数值(9005);
        冲拳       = MyDataManager.Instance._SOData_Enemy.F_招式数值(9006);
        回旋踢     = MyDataManager.Instance._SOData_Enemy.F_招式数值(9007);
        膝顶      = MyDataManager.Instance._SOData_Enemy.F_招式数值(9008);
        街舞      = MyDataManager.Instance._SOData_Enemy.F_招式数值(9009);
        跳砸      = MyDataManager.Instance._SOData_Enemy.F_招式数值(9010);
        攻击架势  = MyDataManager.Instance._SOData_Enemy.F_招式数值(9011);

        return base.Init(data);
    }
    /// <summary>
    /// Zeroes velocity, cancels any combo left from an earlier entry, and starts a fresh F_攻击, so
    /// each entry runs one combo or the transition.
    /// </summary>
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        // Saved so OnExit can put the drag back.
        _EnterDrag  = _Rb2D.drag;

        if (_Cor_攻击 != null) {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        // Base damage for the hit checker until the first move sets its own value.
        _Mono组件._C_攻击判断._伤害 = 5;
        _Cor_攻击 = _Data._Mono组件.StartCoroutine(F_攻击());
    }
    /// <summary>
    /// Stops the combo and its current step, then clears the stance and invulnerability flags and
    /// restores drag and layer collision, so leaving in the middle of a move leaves neither flag
    /// raised.
    /// </summary>
    public override void OnExit()
    {
        if (_Cor_攻击 != null) {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        if (_Cor_招式 != null) {
            _Data._Mono组件.StopCoroutine(_Cor_招式);
            _Cor_招式 = null;
        }
        _Mono_不能._攻击架势 = false;
        _Mono_不能._无敌 = false;
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }
    public override void OnUpdate()
    {
        
    }


    /// <summary>
    /// Starts a combo step and keeps it, so OnExit can stop the step as well as the combo.
    /// </summary>
    private Coroutine F_开始招式(IEnumerator 招式)
    {
        _Cor_招式 = _Data._Mono组件.StartCoroutine(招式);
        return _Cor_招式;
    }
    /// <summary>
    /// Aims from the boss's position at _Data._Pos_追击目标位置 and turns the sprite to face it. The x
    /// scale takes the sign of the direction's x, and y and z are forced to the absolute x scale. A
    /// direction with x of 0, including the zero vector when boss and target coincide, faces
    /// negative x.
    /// </summary>
    private void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 输入 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 输入).normalized;

        float Abs_x = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? Abs_x : -Abs_x, Abs_x, Abs_x);
    }
    /// <summary>
    /// True when the target is at least 距离 away (13 by default). It also refreshes _攻击方向, which
    /// callers rely on when they copy the direction right after the check.
    /// </summary>
    private bool F_判断是否是远距离(float 距离 = 13)
    {
        F_更新攻击方向();
        if (Vector2.Distance(_Mono.transform.position, _目标位置) < 距离) return false;
        return true;
    }


    /// <summary>
    /// Runs under _Cor_攻击 and always ends by calling ChangeState, so it never repeats on its own.
    /// </summary>
    private IEnumerator F_攻击()
    {
        // Checked only when a combo starts, so health crossing 55% mid-combo takes effect on the
        // next entry. Clearing the flag makes the transition run once.
        if (_可以转阶段_2 && _Data._Curr生命 < _Data._MaxHP * _血量百分比_2) {
            _可以转阶段_2 = false;

            _出招序号表.Add(10); _出招序号表.Add(10);
            _出招序号表.Add(11); _出招序号表.Add(12);
            _出招序号表.Add(13);

            // The stance lasts 2 to 2.66 s; the boss then returns to 站立 without attacking this
            // time.
            yield return F_开始招式(Cor_转阶段_攻击架势());
            _Mono.ChangeState(EnemyStateName_Type.站立);
            yield break;
        }

        // Every id that can be in the pool (1 to 7 and 10 to 13) has a case below.
        _攻击序号 = _出招序号表.GetRandom();
        switch (_攻击序号) {
            case 1:
                {
                    _Ani.Play("攻击_二连翻滚");
                    _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 二连翻滚._伤害系数;
                    _Mono组件._C_攻击判断._击退力度 = 二连翻滚._击退力度;
                    // Lunge speed is 24, or 28 when the target is 13 or more away.
                    float 起始速度 = 24f;
                    if (F_判断是否是远距离()) 起始速度 = 28f;

                    // Two rounds of six 0.1 s pushes, each followed by a 0.4 s pause. Each push
                    // blends 22% from the previous heading toward the new aim and slows by 2, so
                    // from 24 the speeds run 24, 22, 20, 18, 16, 14.
                    for (int tt = 0; tt < 2; tt++) {
                        F_更新攻击方向();
                        Vector2 dir = _攻击方向;
                        for (int i = 0; i < 6; i++) {
                            F_更新攻击方向();
                            _Rb2D.velocity = Vector2.Lerp(dir, _攻击方向, 0.22f) * (起始速度 - i * 2);
                            dir = _攻击方向;
                            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
                        }
                        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
                    }

                    // Before the transition this branch is never taken, so the combo ends with 回旋踢
                    // or 膝顶 at even odds. After it, 66% of the time an uppercut finisher follows,
                    // with a 三连拳_2 lead-in in 40% of those cases.
                    if (!_可以转阶段_2 && Random.value < 0.66f) {
                        if (Random.value < 0.4f) {
                            yield return F_开始招式(Cor_攻击_三连拳_2());
                            yield return F_开始招式(Cor_攻击_上勾拳());
                        }
                        else {
                            yield return F_开始招式(Cor_攻击_上勾拳());
                        }
                    }
                    else if (Random.value < 0.5f) {
                        yield return F_开始招式(Cor_攻击_回旋踢());
                    }
                    else {
                        yield return F_开始招式(Cor_攻击_膝顶());
                    }
                }
                break;
            case 2:
                {
                    _Ani.Play("攻击_街舞");
                    _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 街舞._伤害系数;
                    _Mono组件._C_攻击判断._击退力度 = 街舞._击退力度;
                    yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

                    // Twelve 0.1 s pushes start at 18 (24 when far) and lose 0.8 each, so 18 ends
                    // at 9.2. dir is copied after the distance check has refreshed the aim.
                    float 起始速度 = 18f;
                    if (F_判断是否是远距离()) 起始速度 = 24f;
                    Vector2 dir = _攻击方向;
                    for (int i = 0; i < 12; i++) {
                        F_更新攻击方向();
                        _Rb2D.velocity = Vector2.Lerp(dir, _攻击方向, 0.22f) * (起始速度 - i * 0.8f);
                        dir = _攻击方向;
                        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
                    }
                    yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));

                    if (!_可以转阶段_2 && Random.value < 0.66f) {
                        if (Random.value < 0.4f) {
                            yield return F_开始招式(Cor_攻击_冲拳());
                            yield return F_开始招式(Cor_攻击_三连拳_2());
                            yield return F_开始招式(Cor_攻击_上勾拳());
                        }
                        else {
                            yield return F_开始招式(Cor_攻击_三连拳_2());
                            yield return F_开始招式(Cor_攻击_上勾拳());
                        }
                    }
                    else {
                        yield return F_开始招式(Cor_攻击_回旋踢_快());
                        if (Random.value < 0.5f) {
                            yield return F_开始招式(Cor_攻击_回旋踢());
                        }
                        else {
                            yield return F_开始招式(Cor_攻击_膝顶());
                            yield return F_开始招式(Cor_攻击_回旋踢_快());
                        }
                    }
                }
                break;
            case 3: //翻滚后跳大砸
                {
                    _Ani.Play("攻击_翻滚跳踩");
                    _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
                    _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;
                    yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

                    float 起始速度 = 24f;
                    if (F_判断是否是远距离()) 起始速度 = 28f;
                    Vector2 dir = _攻击方向;
                    // Only the first three pushes re-aim; the last two keep their heading. From
                    // the fourth push (i == 3) to the end of the loop, _无敌 is raised; it is
                    // cleared before the 0.65 s recovery.
                    for (int i = 0; i < 5; i++) {
                        if (i < 3) F_更新攻击方向();

                        if (i == 3) {
                            _Mono_不能._无敌 = true;
                        }
                        _Rb2D.velocity = Vector2.Lerp(dir, _攻击方向, 0.22f) * (起始速度 - i * 2);
                        dir = _攻击方向;
                        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
                    }
                    _Mono_不能._无敌 = false;
                    yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.65f));

                    // Each else-if draws a new Random.value, so within this 66% branch a jump
                    // smash comes in 0.7 × 0.2 = 14% of cases.
                    if (!_可以转阶段_2 && Random.value < 0.66f) {
                        if (Random.value < 0.3f) {
                            yield return F_开始招式(Cor_攻击_三连拳_1());
                            yield return F_开始招式(Cor_攻击_三连拳_2());
                            yield return F_开始招式(Cor_攻击_上勾拳());
                        }
                        else if (Random.value < 0.8f) {
                            yield return F_开始招式(Cor_攻击_三连拳_2());
                            yield return F_开始招式(Cor_攻击_上勾拳());
                        }
                        else {
                            yield return F_开始招式(Cor_攻击_跳砸());
                        }
                    }
                    else {
                        yield return F_开始招式(Cor_攻击_回旋踢());
                        if (Random.value < 0.5f) {
                            yield return F_开始招式(Cor_攻击_回旋踢());
                        }
                        else {
                            yield return F_开始招式(Cor_攻击_膝顶());
                            yield return F_开始招式(Cor_攻击_回旋踢_快());
                        }
                    }
                }
                break;
            case 4: //回旋踢大
            {
                yield return F_开始招式(Cor_攻击_回旋踢());
                yield return F_开始招式(Cor_攻击_回旋踢_快());
                yield return F_开始招式(Cor_攻击_回旋踢_快());
                if (!_可以转阶段_2) yield return F_开始招式(Cor_攻击_回旋踢_快());
            }
            break;
            case 5: //膝顶
            {
                yield return F_开始招式(Cor_攻击_膝顶());
                yield return F_开始招式(Cor_攻击_回旋踢());
                yield return F_开始招式(Cor_攻击_膝顶());

                if (!_可以转阶段_2) {
                    if (Random.value < 0.6f) yield return F_开始招式(Cor_攻击_上勾拳());
                    else yield return F_开始招式(Cor_攻击_冲拳());
                }
            }
            break;
            case 6: //回旋踢中
            {
                yield return F_开始招式(Cor_攻击_回旋踢());
                yield return F_开始招式(Cor_攻击_回旋踢());
                if (!_可以转阶段_2) {
                    if (Random.value < 0.4f) {
                        yield return F_开始招式(Cor_攻击_冲拳());
                        yield return F_开始招式(Cor_攻击_三连拳_2());
                        yield return F_开始招式(Cor_攻击_上勾拳());
                    }
                    else {
                        yield return F_开始招式(Cor_攻击_三连拳_2());
                        yield return F_开始招式(Cor_攻击_上勾拳());
                    }
                }
            }
            break;
            case 7: //回旋踢中小
            {
                yield return F_开始招式(Cor_攻击_膝顶());
                yield return F_开始招式(Cor_攻击_回旋踢());

                if (!_可以转阶段_2) {
                    if (Random.value < 0.4f) {
                        yield return F_开始招式(Cor_攻击_冲拳());
                        yield return F_开始招式(Cor_攻击_三连拳_2());
                        yield return F_开始招式(Cor_攻击_上勾拳());
                    }
                    else {
                        yield return F_开始招式(Cor_攻击_三连拳_2());
                        yield return F_开始招式(Cor_攻击_上勾拳());
                    }
                }
            }
            break;
            // Reachable only after the transition: a stance of 0.66 to 1.66 s, then four punches,
            // the last two of which hop away from the target.
            case 10:
            {
                yield return F_开始招式(Cor_攻击架势());
                yield return F_开始招式(Cor_攻击_三连拳_1());
                yield return F_开始招式(Cor_攻击_三连拳_2());
                yield return F_开始招式(Cor_攻击_三连拳_3());
                yield return F_开始招式(Cor_攻击_三连拳_4());
            }
            break;
            case 11:
            {
                yield return F_开始招式(Cor_攻击_冲拳());
                yield return F_开始招式(Cor_攻击_三连拳_2());
                yield return F_开始招式(Cor_攻击_上勾拳());
            }
            break;
            case 12:
            {
                yield return F_开始招式(Cor_攻击_跳砸());
                yield return F_开始招式(Cor_攻击_跳砸());
                yield return F_开始招式(Cor_攻击_跳砸());
                if (Random.value < 0.5f) {
                    yield return F_开始招式(Cor_攻击_跳砸());
                }
            }
            break;
            case 13:
            {
                yield return F_开始招式(Cor_攻击_跳砸());
                yield return F_开始招式(Cor_攻击_冲拳());
                yield return F_开始招式(Cor_攻击_三连拳_2());
                yield return F_开始招式(Cor_攻击_上勾拳());
            }
            break;
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }


    /// <summary>
    /// Spin kick: a 0.1 s windup, then a 0.35 s drift toward the current aim at 65% speed (26 ×
    /// 0.65 = 16.9, or 22.75 when far). A re-aimed dash at full speed follows, set twice 0.08 s
    /// apart, which overwrites whatever physics changed in between. The waits add up to 1.05 s.
    /// </summary>
    private IEnumerator Cor_攻击_回旋踢()
    {
        _Ani.Play("攻击_回旋踢", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 回旋踢._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 回旋踢._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        float 起始速度 = 26f;
        if (F_判断是否是远距离()) 起始速度 = 35f;
        _Rb2D.velocity = _攻击方向 * 起始速度 * 0.65f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        F_更新攻击方向();

        _Rb2D.velocity = _攻击方向 * 起始速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        _Rb2D.velocity = _攻击方向 * 起始速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.52f));
    }
    /// <summary>
    /// Same shape as the spin kick, with speeds 24 or 30 and shorter waits (0.05, 0.25, 0.08, 0.4,
    /// summing to 0.78 s). It still takes the spin kick's damage data.
    /// </summary>
    private IEnumerator Cor_攻击_回旋踢_快()
    {
        _Ani.Play("攻击_回旋踢_快", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 回旋踢._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 回旋踢._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.05f));

        float 起始速度 = 24f;
        if (F_判断是否是远距离()) 起始速度 = 30f;
        _Rb2D.velocity = _攻击方向 * 起始速度 * 0.65f;

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        F_更新攻击方向();

        _Rb2D.velocity = _攻击方向 * 起始速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.08f));
        _Rb2D.velocity = _攻击方向 * 起始速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
    }
    /// <summary>
    /// A single dash at 24 or 30 after a 0.15 s windup. The distance check supplies the aim.
    /// </summary>
    private IEnumerator Cor_攻击_膝顶()
    {
        _Ani.Play("攻击_膝顶", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 膝顶._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 膝顶._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        float 起始速度 = 24f;
        if (F_判断是否是远距离()) 起始速度 = 30f;

        _Rb2D.velocity = _攻击方向 * 起始速度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.53f));
    }
    /// <summary>
    /// Re-aims after the 0.18 s windup, then scales x by 45 and y by 18. A direction of (0.6, 0.8)
    /// gives a velocity of (27, 14.4), a mostly horizontal dash.
    /// </summary>
    private IEnumerator Cor_攻击_冲拳()
    {
        _Ani.Play("攻击_冲拳", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 冲拳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 冲拳._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.18f));

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2(_攻击方向.x * 45, _攻击方向.y * 18f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.52f));
    }
    /// <summary>
    /// Holds the stance for at least 0.66 s. The default -1 draws from 0.66 to 1.66; any other
    /// value below 0.66 becomes 0.66, so 0.3 gives 0.66 and 1.0 stays 1.0. _攻击架势 is raised for that
    /// time and cleared afterwards.
    /// </summary>
    private IEnumerator Cor_攻击架势(float time = -1f)
    {
        _Ani.Play("攻击架势", 0, 0f);
        _Mono_不能._攻击架势 = true;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 攻击架势._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 攻击架势._击退力度;
        if (time < 0.66f) {
            if (time == -1) time = Random.Range(0.66f, 1.66f);
            else time = 0.66f;
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(time));
        _Mono_不能._攻击架势 = false;
    }
    /// <summary>
    /// Same clamping as Cor_攻击架势, with a floor of 2 s and a default draw from 2 to 2.66. It uses
    /// the stance's damage data.
    /// </summary>
    private IEnumerator Cor_转阶段_攻击架势(float time = -1f)
    {
        _Ani.Play("转阶段_攻击架势", 0, 0f);
        _Mono_不能._攻击架势 = true;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 攻击架势._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 攻击架势._击退力度;
        if (time < 2) {
            if (time == -1) time = Random.Range(2, 2.66f);
            else time = 2;
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(time));
        _Mono_不能._攻击架势 = false;
    }
    /// <summary>
    /// Like 冲拳, but the vertical factor is 24 instead of 18.
    /// </summary>
    private IEnumerator Cor_攻击_上勾拳()
    {
        _Ani.Play("攻击_上勾拳", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 上勾拳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 上勾拳._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.18f));

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2(_攻击方向.x * 45, _攻击方向.y * 24f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.57f));
    }
    /// <summary>
    /// Two re-aimed lunges at 35 horizontally and 24 vertically, then a hop away from the target at
    /// 18. 60% of the time it ends after 0.85 s; otherwise a second hop at 22 follows a 1.05 s
    /// wait.
    /// </summary>
    private IEnumerator Cor_攻击_三连拳()
    {
        _Ani.Play("攻击_三连拳");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连拳_1_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 三连拳_1_2._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2(_攻击方向.x * 35, _攻击方向.y * 24f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2(_攻击方向.x * 35, _攻击方向.y * 24f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));

        F_更新攻击方向();
        // Moves opposite to the aim's horizontal side, so a target to the right gives -18.
        _Rb2D.velocity = new Vector2((_攻击方向.x > 0f  ? -1 : 1) * 18f, 0);

        if (Random.value < 0.6f) {
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.85f));
        }
        else {
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.05f));
            F_更新攻击方向();
            _Rb2D.velocity = new Vector2((_攻击方向.x > 0f  ? -1 : 1) * 22f, 0);

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.85f));
        }
    }
    private IEnumerator Cor_攻击_三连拳_1()
    {
        _Ani.Play("攻击_三连拳_1", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连拳_1_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 三连拳_1_2._击退力度;

        // The aim is taken before the 0.2 s windup, so the lunge goes where the target was, unlike
        // 冲拳 and 上勾拳, which aim after the windup.
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        _Rb2D.velocity = new Vector2(_攻击方向.x * 35, _攻击方向.y * 24f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
    }
    private IEnumerator Cor_攻击_三连拳_2()
    {
        _Ani.Play("攻击_三连拳_2", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 三连拳_1_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 三连拳_1_2._击退力度;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));

        _Rb2D.velocity = new Vector2(_攻击方向.x * 35, _攻击方向.y * 24f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
    }
    /// <summary>
    /// Uses 二连掌_1's data. It aims first, hops away from the target at 18 after 0.1 s, then waits
    /// 0.95 s.
    /// </summary>
    private IEnumerator Cor_攻击_三连拳_3()
    {
        _Ani.Play("攻击_三连拳_3");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 二连掌_1._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 二连掌_1._击退力度;

        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        _Rb2D.velocity = new Vector2((_攻击方向.x > 0f ? -1 : 1) * 18f, 0);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.95f));
    }
    /// <summary>
    /// Uses 二连掌_2's data: a hop away at 22, aimed after the 0.1 s windup.
    /// </summary>
    private IEnumerator Cor_攻击_三连拳_4()
    {
        _Ani.Play("攻击_三连拳_4");
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 二连掌_2._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 二连掌_2._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        F_更新攻击方向();
        _Rb2D.velocity = new Vector2((_攻击方向.x > 0f  ? -1 : 1) * 22f, 0);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.85f));
    }
    /// <summary>
    /// Five 0.1 s pushes from 28 (36 when far), each 2 slower, so 28 ends at 20. Each push re-aims
    /// with the same 22% blend as the lunges, and a 0.51 s recovery follows.
    /// </summary>
    private IEnumerator Cor_攻击_跳砸()
    {
        _Ani.Play("攻击_跳砸", 0, 0f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        float 起始速度 = 28f;
        if (F_判断是否是远距离()) 起始速度 = 36f;
        Vector2 dir = _攻击方向;
        for (int i = 0; i < 5; i++) {
            F_更新攻击方向();
            _Rb2D.velocity = Vector2.Lerp(dir, _攻击方向, 0.22f) * (起始速度 - i * 2);
            dir = _攻击方向;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.51f));
    }
}
