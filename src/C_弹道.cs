/*
 * Base projectile. Each F_Init overload sets the rigidbody velocity to direction times speed and
 * schedules self-destruction through the shared timer manager. On a trigger contact with an
 * IBeAttack of another faction, it deals one hit to that target and then either reflects or
 * destroys itself. It also destroys itself on the map-change-start and return-to-home events. It
 * subscribes to these events in OnEnable and unsubscribes in OnDestroy. Subclasses override F_Init
 * variants and F_反弹.
 */
using BELTELIO;
using System;
using System.Collections.Generic;
using UnityEngine;


public class C_弹道 : MonoBehaviour
{
    [SerializeField] protected Rigidbody2D _RB2D;
    [SerializeField] protected Collider2D _Col2D;
    public int _阵营;

    public float _阴阳伤害;
    public float _僵直伤害;

    public bool _命中销毁 = true;
    public float _speed = 20f;
    public float _击退力度 = 5f;
    public float _伤害 = 10;
    public bool _是远程伤害 = true;
    public bool _能被反弹;
    public bool _有僵直 = true;

    public float _持续时间 = 5f;

    public event Action _攻击命中回调 = () => {};

    /// <summary>
    /// Holds the targets already hit, so each target is damaged at most once per life. F_Init can
    /// pre-seed it with an excluded target.
    /// </summary>
    protected HashSet<IBeAttack> _Hsah_本次受击人员 = new HashSet<IBeAttack>();

    /// <summary>
    /// Lifetime is dis / 20, whatever _speed is. At the default speed of 20 this matches the travel
    /// time, so dis 10 lasts 0.5 s.
    /// </summary>
    public virtual void F_Init_按距离销毁(Vector2 dir, float dis)
    {
        _RB2D.velocity = dir * _speed;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(
            gameObject, dis / 20, F_销毁);
    }

    public virtual void F_Init(Vector2 dir)
    {
        _RB2D.velocity = dir * _speed;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(
            gameObject, _持续时间, F_销毁);
    }
    public virtual void F_Init(Vector2 dir, float 伤害)
    {
        _RB2D.velocity = dir * _speed;
        _伤害 = 伤害;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(
            gameObject, _持续时间, F_销毁);
    }
    public virtual void F_Init(Vector2 dir, float 伤害, float 阴阳伤害)
    {
        _RB2D.velocity = dir * _speed;
        _伤害 = 伤害;
        _阴阳伤害 = 阴阳伤害;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(
            gameObject, _持续时间, F_销毁);
    }

    public virtual void F_Init(Vector2 dir, float 伤害, IBeAttack 排除对象)
    {
        // Adding the excluded target first makes OnTriggerEnter2D skip it as if it had already
        // been hit.
        if (排除对象 != null)
        {
            _Hsah_本次受击人员.Add(排除对象);
        }
        _RB2D.velocity = dir * _speed;
        _伤害 = 伤害;
        BELTELIO_MonoSingleton<BELTELIO_TimerManager>.Instance.AddTimer(
            gameObject, _持续时间, F_销毁);
    }

    public void F_销毁() => Destroy(gameObject);
    /// <summary>
    /// This overload has the event-handler signature, so the event manager can call it with event
    /// args.
    /// </summary>
    protected void F_销毁(BELTELIO_EventArgs args) => Destroy(gameObject);

    protected void OnEnable()
    {
        // OnEnable runs during Instantiate, before any F_Init call. An exclusion added by F_Init
        // therefore survives this clear.
        _Hsah_本次受击人员.Clear();

        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance
            .Subscribe(EventArgs_切换地图_开始._EventID, F_销毁);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance
            .Subscribe(EventArgs_回到主页._EventID, F_销毁);

    }

    protected virtual void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance
            .UnSubscribe(EventArgs_切换地图_开始._EventID, F_销毁);
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance
            .UnSubscribe(EventArgs_回到主页._EventID, F_销毁);
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // Colliders without an IBeAttack component are ignored entirely, and the projectile keeps
        // moving through them.
        if (collision.TryGetComponent<IBeAttack>(out var be))
        {
            if (be._阵营 == this._阵营)
            {
                return;
            }
            if (_Hsah_本次受击人员.Contains(be)) return;

            // The hit callback fires before the target is added to the set and before damage is
            // applied.
            _攻击命中回调();
            _Hsah_本次受击人员.Add(be);

            be.BeAttack(new AttackInfo()
            {
                atk_生命 = _伤害,
                atk_阴阳 = _阴阳伤害,
                atk_僵直 = _僵直伤害,
                atk_击退力度 = _击退力度,
                atk_Pos = transform.position,
                atk_Is远程 = _是远程伤害,
                atk_Is地面 = false,
                atk_强破坏力 = false,
                atk_有僵直 = _有僵直,
            });

            // Reflection needs a ranged, reflectable projectile and a target with reflection
            // turned on. A reflected projectile returns before the _命中销毁 check and keeps flying.
            if (_是远程伤害 && _能被反弹 && be._开启反弹弹道)
            {
                F_反弹(be._阵营);
                return;
            }

            if (_命中销毁)
            {
                Destroy(gameObject);
            }
        }
    }


    /// <summary>
    /// Reverses the velocity, triples the damage (10 becomes 30) and takes the reflector's faction.
    /// The faction check then treats the reflector's side as friendly.
    /// </summary>
    protected virtual void F_反弹(int 阵营)
    {
        _RB2D.velocity *= -1;
        _伤害 *= 3;
        _阵营 = 阵营;

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_反弹箭();
    }
}
