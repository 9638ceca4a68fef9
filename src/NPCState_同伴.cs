/*
 * Implements the states of a companion NPC's state machine, each bound to one NPCAI_同伴 through
 * Init, which must run before any other member because every method reads the references it
 * stores. The NPCAI_同伴 holds the shared data: _Dir, the chase target, the wall-hit counter,
 * cooldown timers and the pending knockback. ChangeState with an EnemyStateName_Type moves between
 * states. Standing states poll the player on a random timer, chase states steer toward _Pos_追击目标位置
 * and may attack, and skill states run one coroutine that ends back in 站立.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BELTELIO;


/// <summary>
/// This is the base state. It leaves OnEnter, OnExit and OnUpdate empty and supplies the default
/// hit reaction, which subclasses keep unless they override BeAttack.
/// </summary>
public class NPCState_同伴 : BELTELIO.IState
{
    protected NPCAI_同伴 _Mono_同伴;
    protected EnemyMono组件 _Mono组件;

    public virtual NPCState_同伴 Init(NPCAI_同伴 mono)
    {
        _Mono_同伴 = mono;
        _Mono组件 = mono._Mono组件;
        return this;
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnExit()
    {
    }

    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// Hits are ignored entirely while _Is虚幻 is set. Otherwise the attack position and knockback
    /// strength are copied onto the companion, where NPCState_同伴_受击.OnEnter reads them. They must
    /// therefore be written before ChangeState runs.
    /// </summary>
    public virtual void BeAttack(AttackInfo attackInfo)
    {
        if (_Mono_同伴._Is虚幻)
        {
            return;
        }
        _Mono组件._Rb2D.drag = 5f;
        _Mono_同伴._BeAttack_Pos = attackInfo.atk_Pos;

        _Mono_同伴._BeAttack_击退力度 = attackInfo.atk_击退力度;


        // Stopping the previous tint coroutine before starting a new one keeps only one running
        // when hits arrive in quick succession.
        if (_Mono_同伴._Cor_受击变色 != null)
        {
            _Mono_同伴.StopCoroutine(_Mono_同伴._Cor_受击变色);
        }
        _Mono_同伴._Cor_受击变色 = _Mono_同伴.StartCoroutine(_Mono_同伴.Cor_受击变色());
        // Without atk_有僵直 the hit still records its data and tints the companion, but the current
        // state keeps running.
        if (attackInfo.atk_有僵直)
        {
            _Mono_同伴.ChangeState(EnemyStateName_Type.受击);
        }
    }
}

public class NPCState_同伴_受击 : NPCState_同伴
{
    private float _Timer;

    public override void OnEnter()
    {
        _Mono组件._Ani.Play("受击");
        // Only the x difference is used, so knockback is horizontal and away from the attacker.
        // For example, a companion at x=3 and an attacker at x=5 give (-2,0), which normalizes to
        // (-1,0) and is then scaled by _BeAttack_击退力度. Equal x values give a zero vector and no
        // push.
        _Mono_同伴._Mono组件._Rb2D.velocity = new Vector2(_Mono_同伴.transform.position.x - _Mono_同伴._BeAttack_Pos.x, 0).normalized * _Mono_同伴._BeAttack_击退力度;
        // The sign is the reverse of the knockback vector, so the companion faces the attacker
        // while sliding away.
        _Mono_同伴.F_玩家转向(_Mono_同伴._BeAttack_Pos.x - _Mono_同伴.transform.position.x);
        _Timer = 0.25f;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            _Mono_同伴.ChangeState(EnemyStateName_Type.站立);
        }
    }
}


/// <summary>
/// Hides the companion by deactivating its GameObject for as long as this state is current; leaving
/// the state reactivates it.
/// </summary>
public class NPCState_同伴_死亡 : NPCState_同伴
{
    public override void OnEnter()
    {
        _Mono_同伴.gameObject.SetActive(false);
    }

    public override void OnExit()
    {
        _Mono_同伴.gameObject.SetActive(true);
    }

    public override void OnUpdate()
    {
    }
}


/// <summary>
/// Provides the shared idle and follow behaviour. F_判断玩家状态并回血 runs on each timer expiry and may
/// switch state. F_判断是否追击 gates the switch to 追击. Both hooks return false here.
/// </summary>
public abstract class NPCState_同伴_站立和跟随 : NPCState_同伴
{
    public float _站立跟随距离 = 4f;
    public float _移动速度 = 10f;
    float _Timer;
    /// <summary>
    /// 连续跟随但是不动次数
    /// </summary>
    int 连续跟随但是不动次数;
    /// <summary>
    /// Distance and speed are re-read from the companion on each entry, so changes made on the
    /// NPCAI_同伴 take effect the next time this state starts.
    /// </summary>
    public override void OnEnter()
    {
        _Mono_同伴._Dir = Vector2.zero;
        _Timer = Random.Range(0.5f, 0.8f);

        _站立跟随距离 = _Mono_同伴._站立跟随距离;
        _移动速度 = _Mono_同伴._移动速度;
        连续跟随但是不动次数 = 0;
    }

    /// <summary>
    /// 子类重写以判断当前是否满足施法条件
    /// </summary>
    /// <returns></returns>
    public virtual bool F_判断玩家状态并回血()
    {
        return false;
    }

    /// <summary>
    /// 子类重写以判断当前是否允许追击
    /// </summary>
    /// <returns></returns>
    public virtual bool F_判断是否追击()
    {
        return false;
    }

    public override void OnExit()
    {
    }

    /// <summary>
    /// Decisions happen only when _Timer runs out: first after 0.5 to 0.8 seconds, then every 0.5
    /// to 1 second. Movement and animation run every frame with the last chosen _Dir.
    /// </summary>
    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        if (_Timer <= 0)
        {
            if (F_判断玩家状态并回血())
            {
                // The hook has already changed state, so the rest of this tick is skipped and
                // _Timer is not re-rolled.
                return;
            }
            _Timer = Random.Range(0.5f, 1f);

            Vector2 pos = _Mono_同伴.transform.position;
            Vector2 pos玩家 = BELTELIO_MonoSingleton<GameManager>.Instance._PC.transform.position;

            Vector2 玩家归一化坐标 = (pos玩家 - pos).normalized;

            float dis = Vector2.Distance(pos, pos玩家);


            if (dis > _站立跟随距离)
            {
                // 追击距离

                var 追击距离 = 玩家归一化坐标 * Random.Range(1f, 3f);

                追击距离 = 追击距离.Rotate(Random.Range(-80f, 80f));
                Vector2 targetPos = pos玩家 + 追击距离;

                // targetPos minus pos玩家 is exactly 追击距离, so the random 1 to 3 length drops out in
                // the normalize. _Dir becomes the companion-to-player direction after Rotate with
                // an angle in [-80, 80].
                _Mono_同伴._Dir = (targetPos - pos玩家).normalized;
                连续跟随但是不动次数 = 0;
            }
            else
            {

                // On the first two consecutive in-range ticks the counter goes from 0 to 1 to 2.
                // Only from the third does the companion turn toward the player, and any
                // out-of-range tick resets the count.
                _Mono_同伴._Dir = Vector2.zero;
                // 如果连续跟随但是不动次数>1，就转向玩家
                if (连续跟随但是不动次数 > 1)
                {
                    _Mono_同伴.F_玩家转向(玩家归一化坐标.x);
                }
                else
                {
                    连续跟随但是不动次数++;
                }
            }

            // 是否碰到墙
            RaycastHit2D hit2D = Physics2D.Raycast(pos, 玩家归一化坐标, dis, 1 << 11);
            // The ray tests only layer 11 (mask 1 << 11) over the full distance to the player.
            // Consecutive hits accumulate, and any clear tick resets the count to zero.
            if (hit2D)
            {
                _Mono_同伴._连续移动撞墙次数++;
            }
            else
            {
                _Mono_同伴._连续移动撞墙次数 = 0;
            }
        }

        // Both conditions must hold, and this check runs every frame rather than only on timer
        // expiry.
        if (F_判断是否追击())
            if (_Mono_同伴._视野范围有敌人)
            {
                _Mono_同伴.ChangeState(EnemyStateName_Type.追击);
                return;
            }
        bool 移动 = _Mono_同伴.F_PlayerMove(_Mono_同伴._Dir, _移动速度, true);
        if (移动)
        {
            _Mono_同伴._Mono组件._Ani.Play("移动");
            return;
        }
        _Mono_同伴._Mono组件._Ani.Play("站立");

    }
}

/// <summary>
/// Chases _Pos_追击目标位置 while an enemy stays in view, and on each timer expiry rolls for a switch to
/// 攻击.
/// </summary>
public class NPCState_同伴_追击 : NPCState_同伴
{
    public float _跟随距离 = 2f;
    public float _移动速度 = 10f;
    float _Timer;
    public override void OnEnter()
    {
        _Timer = Random.Range(0.5f, 0.8f);

        _跟随距离 = _Mono_同伴._跟随距离;
        _移动速度 = _Mono_同伴._移动速度;
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
        _Timer -= Time.deltaTime;
        // This is checked every frame before the timer, so losing sight of enemies clears the
        // chase and returns to 站立 at once.
        if (!_Mono_同伴._视野范围有敌人)
        {
            _Mono_同伴.F_强制清空追击();
            _Mono_同伴.ChangeState(EnemyStateName_Type.站立);
            return;
        }

        if (_Timer <= 0)
        {

            // Random.value lies in [0, 1], so each expiry has about a 40% chance to attack.
            // Otherwise the timer is re-rolled to 0.4 to 0.7 seconds.
            if (Random.value < 0.4f)
            {
                _Mono_同伴.ChangeState(EnemyStateName_Type.攻击);
                return;
            }

            _Timer = Random.Range(0.4f, 0.7f);

            Vector2 pos = _Mono_同伴.transform.position;
            // Here pos玩家 holds the chase target, not the player.
            Vector2 pos玩家 = _Mono_同伴._Pos_追击目标位置;

            Vector2 玩家归一化坐标 = (pos玩家 - pos).normalized;

            float dis = Vector2.Distance(pos, pos玩家);


            if (dis > _跟随距离)
            {
                // 追击距离

                var 追击距离 = 玩家归一化坐标 * Random.Range(_Mono_同伴._跟随位置偏移.x, _Mono_同伴._跟随位置偏移.y);

                追击距离 = 追击距离.Rotate(Random.Range(-60f, 60f));
                Vector2 targetPos = pos玩家 + 追击距离;

                // As in the follow state, the random length from _跟随位置偏移.x to .y cancels in the
                // normalize. _Dir is the target direction after Rotate with an angle in [-60, 60],
                // or zero once the companion is within _跟随距离.
                _Mono_同伴._Dir = (targetPos - pos玩家).normalized;
            }
            else
            {
                _Mono_同伴._Dir = Vector2.zero;
            }

            // 是否碰到墙
            RaycastHit2D hit2D = Physics2D.Raycast(pos, 玩家归一化坐标, dis, 1 << 11);
            if (hit2D)
            {
                _Mono_同伴._连续移动撞墙次数++;
            }
            else
            {
                _Mono_同伴._连续移动撞墙次数 = 0;
            }
        }

        bool 移动 = _Mono_同伴.F_PlayerMove(_Mono_同伴._Dir, _移动速度, true);
        if (移动)
        {
            _Mono_同伴._Mono组件._Ani.Play("移动");
            return;
        }
        _Mono_同伴._Mono组件._Ani.Play("站立");

    }
}


/// <summary>
/// This cast state plays 飞升 and spawns one heal pickup after 0.25 seconds. It returns to 站立 after a
/// further 0.35 seconds.
/// </summary>
public class NPCState_四姐_回血 : NPCState_同伴
{
    Coroutine _Cor_动作中向前力;
    DataInfo_Player招式 回血招式参数;
    NPCAI_四姐 _Mono同伴_四姐;
    public override NPCState_同伴 Init(NPCAI_同伴 mono)
    {
        base.Init(mono);
        // This uses as, so if the companion is not an NPCAI_四姐 the field is null and OnEnter would
        // throw.
        _Mono同伴_四姐 = mono as NPCAI_四姐;
        回血招式参数 = MyDataManager.F_Get_Player_招式系数(2014);
        return this;
    }
    public override void OnEnter()
    {
        // Starting the cooldown on entry makes the follow state's heal check return false until
        // _回血术Timer is back to zero.
        _Mono同伴_四姐._回血术Timer = 回血招式参数._气力消耗;
        if (_Cor_动作中向前力 != null)
        {
            _Mono_同伴.StopCoroutine(_Cor_动作中向前力);
        }
        _Cor_动作中向前力 = _Mono_同伴.StartCoroutine(Cor_动作中向前力());
    }

    public override void OnExit()
    {
        // Stopping the coroutine here means that leaving the state early neither spawns the pickup
        // nor forces a later switch to 站立.
        if (_Cor_动作中向前力 != null)
        {
            _Mono_同伴.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }

    private IEnumerator Cor_动作中向前力()
    {
        _Mono组件._Rb2D.velocity = Vector2.zero;
        _Mono组件._Ani.Play("飞升", 0, 0);
        yield return new WaitForSeconds(0.25f);
        var xue = GameObject.Instantiate(_Mono组件._C_Test_血包, _Mono组件._Tsf_血包.position, Quaternion.identity);
        xue.F_设置回复量(回血招式参数._伤害系数);
        yield return new WaitForSeconds(0.35f);
        _Mono_同伴.ChangeState(EnemyStateName_Type.站立);
    }
    /// <summary>
    /// With this empty override, hits during the cast cause no stagger, tint or knockback.
    /// </summary>
    public override void BeAttack(AttackInfo attackInfo)
    {
    }
}

public class NPCState_四姐_站立和跟随 : NPCState_同伴_站立和跟随
{
    DataInfo_Player招式 回血招式参数;
    NPCAI_四姐 _Mono同伴_四姐;

    public override NPCState_同伴 Init(NPCAI_同伴 mono)
    {
        base.Init(mono);
        _Mono同伴_四姐 = mono as NPCAI_四姐;
        回血招式参数 = MyDataManager.F_Get_Player_招式系数(2014);
        return this;
    }

    /// <summary>
    /// The heal check runs before base.OnEnter, so if it switches state the follow timers and
    /// counter are not reset.
    /// </summary>
    public override void OnEnter()
    {
        if (F_判断玩家状态并回血())
        {
            return;
        }
        base.OnEnter();
    }

    /// <summary>
    /// Heals only when the cooldown is over, the player is in neither 死亡 nor 化形, and _Curr生命
    /// divided by _CurrMax生命 is below move 2014's _僵直伤害. A true result tells the caller that the
    /// state has already changed.
    /// </summary>
    public override bool F_判断玩家状态并回血()
    {
        if (_Mono同伴_四姐._回血术Timer > 0)
        {
            return false;
        }
        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._FSM.currStateName == Player_StateName_Type.死亡)
        {
            return false;
        }

        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._FSM.currStateName == Player_StateName_Type.化形)
        {
            return false;
        }

        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data._Curr生命 / BELTELIO_MonoSingleton<GameManager>.Instance._PC._Data._CurrMax生命 < 回血招式参数._僵直伤害)
        {
            _Mono_同伴.ChangeState(EnemyStateName_Type.飞升);
            return true;
        }
        return false;
    }
}

/// <summary>
/// This melee combo runs as one coroutine: a sweep, an 80% chance of a second sweep, then 拍头钉耙.
/// Each step is a short wind-up followed by a lunge at speed 15 toward the chase target.
/// </summary>
public class NPCState_猪八戒_攻击 : NPCState_同伴
{
    Coroutine _Cor_动作中向前力;
    Vector2 dir;
    DataInfo_Player招式 横扫钉耙;
    DataInfo_Player招式 拍头钉耙;

    public override NPCState_同伴 Init(NPCAI_同伴 mono)
    {
        base.Init(mono);
        横扫钉耙 = MyDataManager.F_Get_Player_招式系数(2011);
        拍头钉耙 = MyDataManager.F_Get_Player_招式系数(2012);
        return this;
    }
    public override void OnEnter()
    {
        if (_Cor_动作中向前力 != null)
        {
            _Mono_同伴.StopCoroutine(_Cor_动作中向前力);
        }
        _Cor_动作中向前力 = _Mono_同伴.StartCoroutine(Cor_动作中向前力());
    }

    public override void OnExit()
    {
        if (_Cor_动作中向前力 != null)
        {
            _Mono_同伴.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }

    /// <summary>
    /// Aborts to 站立 when nothing is in attack range. Otherwise it aims dir at _Pos_追击目标位置 and sets
    /// localScale.x to ±1, with a dir.x of exactly 0 facing left. It then restarts the animation
    /// from time 0 on layer 0.
    /// </summary>
    bool F_攻击方向(string aniName)
    {
        if (_Mono_同伴._攻击范围有敌人 == false)
        {
            _Mono_同伴.ChangeState(EnemyStateName_Type.站立);
            return false;
        }

        Vector2 pos = _Mono_同伴.transform.position;
        Vector2 pos玩家 = _Mono_同伴._Pos_追击目标位置;
        dir = (pos玩家 - pos).normalized;

        _Mono_同伴._朝向右边 = dir.x > 0;
        _Mono_同伴.transform.localScale = new Vector3(_Mono_同伴._朝向右边 ? 1 : -1, 1f, 1f);

        _Mono组件._Ani.Play(aniName, 0, 0);
        return true;
    }

    IEnumerator Cor_动作中向前力()
    {
        _Mono_同伴._Mono组件._Rb2D.velocity = Vector2.zero;

        if (!F_攻击方向("横扫钉耙"))
        {
            yield break;
        }
        // Damage is _攻击力 times move 2011's _伤害系数. The optional second sweep reuses these values,
        // because nothing rewrites them before 拍头钉耙.
        _Mono_同伴._Mono组件._C_攻击判断._伤害 =    _Mono_同伴._攻击力 * 横扫钉耙._伤害系数;
        _Mono_同伴._Mono组件._C_攻击判断._僵直伤害 = 横扫钉耙._僵直伤害;
        yield return new WaitForSeconds(0.15f);
        _Mono_同伴._Mono组件._Rb2D.velocity = dir * 15;
        yield return new WaitForSeconds(0.5f);

        // 80%概率追打一下
        if (Random.value < 0.8f)
        {
            if (!F_攻击方向("横扫钉耙"))
            {
                yield break;
            }
            yield return new WaitForSeconds(0.15f);
            _Mono_同伴._Mono组件._Rb2D.velocity = dir * 15;
            yield return new WaitForSeconds(0.5f);
        }

        if (!F_攻击方向("拍头钉耙"))
        {
            yield break;
        }
        _Mono_同伴._Mono组件._C_攻击判断._伤害 =    _Mono_同伴._攻击力 * 拍头钉耙._伤害系数;
        _Mono_同伴._Mono组件._C_攻击判断._僵直伤害 = 拍头钉耙._僵直伤害;
        yield return new WaitForSeconds(0.2f);
        _Mono_同伴._Mono组件._Rb2D.velocity = dir * 15;
        yield return new WaitForSeconds(0.55f);

        // The combo lasts 1.4 seconds without the second sweep and 2.05 seconds with it.
        _Mono_同伴.ChangeState(EnemyStateName_Type.站立);
    }

    public override void BeAttack(AttackInfo attackInfo)
    {

    }
}

/// <summary>
/// Chasing is always allowed, so this companion enters 追击 whenever an enemy is in view.
/// </summary>
public class NPCState_猪八戒_站立和跟随 : NPCState_同伴_站立和跟随
{
    public override bool F_判断是否追击()
    {
        return true;

    }
}

public class NPCState_萍萍_火球 : NPCState_同伴
{
    Coroutine _Cor_动作中向前力;
    DataInfo_Player招式 回血招式参数;
    NPCAI_萍萍 _Mono同伴_萍萍;
    public override NPCState_同伴 Init(NPCAI_同伴 mono)
    {
        base.Init(mono);
        _Mono同伴_萍萍 = mono as NPCAI_萍萍;
        回血招式参数 = MyDataManager.F_Get_Player_招式系数(2021);
        return this;
    }
    public override void OnEnter()
    {
        _Mono同伴_萍萍._火球术Timer = 回血招式参数._气力消耗;
        if (_Cor_动作中向前力 != null)
        {
            _Mono_同伴.StopCoroutine(_Cor_动作中向前力);
        }
        _Cor_动作中向前力 = _Mono_同伴.StartCoroutine(Cor_动作中向前力());
    }

    public override void OnExit()
    {
        if (_Cor_动作中向前力 != null)
        {
            _Mono_同伴.StopCoroutine(_Cor_动作中向前力);
            _Cor_动作中向前力 = null;
        }
    }

    private IEnumerator Cor_动作中向前力()
    {
        _Mono组件._Rb2D.velocity = Vector2.zero;
        _Mono组件._Ani.Play("飞升", 0, 0);
        yield return new WaitForSeconds(0.25f);
        // _Tsf_目标 is set by NPCState_萍萍_站立和跟随 before it requests this state.
        _Mono同伴_萍萍.F_玩家转向(_Mono同伴_萍萍._Tsf_目标.position.x - _Mono同伴_萍萍.transform.position.x);
        var fireBall = GameObject.Instantiate(_Mono同伴_萍萍._C_火球, _Mono组件._Tsf_血包.position, Quaternion.identity);
        // The fireball receives move 2021's _伤害系数 and _僵直伤害, while _气力消耗 from the same move set
        // _火球术Timer on entry.
        fireBall.F_Init(_Mono同伴_萍萍._Tsf_目标, 回血招式参数._伤害系数, 回血招式参数._僵直伤害);
        yield return new WaitForSeconds(0.35f);
        _Mono_同伴.ChangeState(EnemyStateName_Type.站立);
    }
    public override void BeAttack(AttackInfo attackInfo)
    {
    }
}

public class NPCState_萍萍_站立和跟随 : NPCState_同伴_站立和跟随
{
    DataInfo_Player招式 回血招式参数;
    NPCAI_萍萍 _Mono同伴_萍萍;

    public override NPCState_同伴 Init(NPCAI_同伴 mono)
    {
        base.Init(mono);
        _Mono同伴_萍萍 = mono as NPCAI_萍萍;
        回血招式参数 = MyDataManager.F_Get_Player_招式系数(2021);
        return this;
    }

    public override void OnEnter()
    {
        if (F_判断玩家状态并回血())
        {
            return;
        }

        base.OnEnter();
    }

    public override bool F_判断玩家状态并回血()
    {
        if (_Mono同伴_萍萍._火球术Timer > 0)
        {
            return false;
        }
        if (BELTELIO_MonoSingleton<GameManager>.Instance._PC._FSM.currStateName == Player_StateName_Type.死亡)
        {
            return false;
        }

        // Casts only while the attack range reports an enemy and supplies a non-null target. The
        // target is stored before the state change so the cast can aim at it.
        if (_Mono组件._攻击范围._范围内发现敌人)
        {
            _Mono同伴_萍萍._Tsf_目标 = _Mono组件._攻击范围._目标Tsf;
            if (_Mono同伴_萍萍._Tsf_目标 != null)
            {
                _Mono_同伴.ChangeState(EnemyStateName_Type.飞升);
                return true;
            }

        }

        return false;
    }
}
