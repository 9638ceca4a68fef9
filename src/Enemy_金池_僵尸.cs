/*
 * Drives one zombie spawned for 金池. With a target set, it pushes toward it each physics step;
 * within 1.5 units it fades out, heals 金池 and destroys itself. Being attacked instead plays a
 * knockback and death sequence. Both endings set _Is死亡 before invoking the death callback, so the
 * callback runs at most once.
 */
using DG.Tweening;
using BELTELIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_金池_僵尸 : MonoBehaviour, IBeAttack, I定身术
{
    //能被定身
    public bool _Is被定 { get; set; }
    public GameObject _GO_定身术特效;
    /// <summary>
    /// The faction is fixed at 2; assigning it only logs an error.
    /// </summary>
    public int _阵营 { get => 2; set => Debug.LogError("114514?????"); }


    System.Action _死亡回调;

    public int F_得到阵营()
    {
        return _阵营;
    }

    public Vector2 _BeAttack_Pos { get; set; }
    public float _BeAttack_击退力度 { get; set; }


    [HideInInspector]
    public Rigidbody2D _Rb2D;
    [HideInInspector]
    public Animator _Ani;
    [HideInInspector]
    public Collider2D _Co2D_自身碰撞器;

    [HideInInspector]
    public bool _Is死亡;
    public float _Speed = 3;

    [HideInInspector]
    public SpriteRenderer _SR_Model;
    [HideInInspector]
    public SpriteRenderer _SR_影子;
    Transform _Tsf_Target;
    EnemyAI_幽魂_金池 _金池长老;
    private void Start()
    {
        _Co2D_自身碰撞器 = GetComponent<Collider2D>();
        _Rb2D = GetComponent<Rigidbody2D>();
        _Ani = GetComponent<Animator>();
        _SR_Model = transform.Find("Model").GetComponent<SpriteRenderer>();
        _SR_影子 = transform.Find("影子").GetComponent<SpriteRenderer>();

        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.Subscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
    }

    public void F_On_Event_切换地图(BELTELIO_EventArgs args)
    {
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        BELTELIO_MonoSingleton<BELTELIO_EventManager>.Instance.UnSubscribe(EventArgs_切换地图_开始._EventID, F_On_Event_切换地图);
    }

    private void FixedUpdate()
    {
        // Nothing moves until F_SetTaget supplies a target, and death or a freeze stops the
        // pushing.
        if (_Tsf_Target == null) return;
        if (_Is死亡) return;
        if (_Is被定) return;
        Vector2 dir = (_Tsf_Target.position - transform.position).normalized;
        // Force is added every step, so top speed comes from _Speed together with the body's drag.
        _Rb2D.AddForce(dir * _Speed);

        //缩放

        transform.localScale = new Vector3((_Tsf_Target.position.x > transform.position.x) ? 1 : -1, 1, 1);

        if (Vector2.Distance(_Tsf_Target.position, transform.position) < 1.5f)
        {
            _Is死亡 = true;
            _死亡回调?.Invoke();

            _SR_Model.DOFade(0f, 2f);
            _SR_影子.DOFade(0f, 2f);
            _金池长老?.F_接触僵尸_回复生命();

            // F_销毁 runs 3 s later, after the 2 s fade has finished.
            Invoke(nameof(F_销毁), 3f);
        }
    }

    private void F_销毁()
    {
        Destroy(gameObject);
    }

    public void BeAttack(AttackInfo attackInfo)
    {
        // This flag stops repeat hits, and stops a zombie that already reached 金池 from reporting
        // twice.
        if (_Is死亡) return;

        _Is死亡 = true;

        _死亡回调?.Invoke();

        StartCoroutine(Cor_死亡());
    }


    IEnumerator Cor_死亡()
    {
        _Co2D_自身碰撞器.enabled = false;
        _Ani.Play("受击");
        // Knockback is horizontal only, at speed 15 away from _BeAttack_Pos. The sequence lasts
        // 0.5 + 2.5 + 2.5 = 5.5 s before destruction.
        _Rb2D.velocity = 15 * new Vector2(transform.position.x - _BeAttack_Pos.x, 0).normalized;
        transform.localScale = new Vector3((_BeAttack_Pos.x > transform.position.x) ? 1 : -1, 1, 1);

        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_小妖死亡();

        yield return new WaitForSeconds(0.5f);
        _Rb2D.velocity = Vector2.zero;
        _Ani.Play("死亡");
        yield return new WaitForSeconds(2.5f);


        _SR_Model.DOFade(0f, 2f);
        _SR_影子.DOFade(0f, 2f);
        yield return new WaitForSeconds(2.5f);

        Destroy(gameObject);
    }

    //委托 死亡回调
    public void F_SetTaget(Transform tsf, Action 死亡回调)
    {
        _Tsf_Target = tsf;
        _金池长老 = tsf.GetComponent<EnemyAI_幽魂_金池>();
        _死亡回调 = 死亡回调;
    }

    /// <summary>
    /// Freezing halts the pushing and the animator, matches the effect to the zombie's facing, and
    /// schedules F_定身结束 after 时间 seconds.
    /// </summary>
    public void F_定身(float 时间)
    {
        _Is被定 = true;
        _Rb2D.velocity = Vector2.zero;
        _Ani.speed = 0f;
        _GO_定身术特效.SetActive(true);
        _GO_定身术特效.transform.localScale = transform.localScale;
        Invoke(nameof(F_定身结束), 时间);
    }
    public void F_定身结束()
    {
        _Ani.speed = 1f;
        _Is被定 = false;
        _GO_定身术特效.SetActive(false);
    }

}
