/*
 * Moves a projectile from its spawn point a set distance along a direction while its model sinks
 * to local height 0, fading in at the start and out at the end. F_Init_生成 must run before
 * F_发射_结束后销毁, which reads _Dis and _目标位置. F_设置伤害 fills the attached hitbox.
 */
using DG.Tweening;
using BELTELIO;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_火焰山土地_散射墨弹 : MonoBehaviour
{
    /// <summary>
    /// 风弹的飞行速度
    /// </summary>
    public float _飞行速度 = 20f;

    public Transform _Tsf_Model;
    public Transform _Tsf_影子;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public C_攻击判断 _C_攻击判断_自身;
    /// <summary>
    /// 命中销毁
    /// </summary>
    public bool _命中销毁 = true;
    protected Vector2 _Dir;
    protected float _Dis;
    protected Vector2 _目标位置;

    protected void OnDestroy()
    {
        StopAllCoroutines();
    }


    public void F_Init_生成(Vector2 dir, float dis)
    {
        _Dir = dir;
        _Dis = dis;
        // The landing point is fixed at spawn: position (1,1), dir (1,0) and dis 4 give (5,1). dir
        // is not normalized here, so its length scales the distance.
        _目标位置 = (Vector2)transform.position + dir * dis;
        _SR_影子.SetAlpha(0);
        _SR_Model.SetAlpha(0);
        _SR_影子.DOFade(1, 0.2f);
        _SR_Model.DOFade(1, 0.2f);

        // A hit ends the flight early only while _命中销毁 is set.
        if (_命中销毁)
            _C_攻击判断_自身._攻击命中回调 += F_命中销毁;
    }

    /// <summary>
    /// 命中销毁
    /// </summary>
    public void F_命中销毁()
    {
        // Stopping coroutines first cancels a running flight, so its callback and destroy do not
        // follow this fade.
        StopAllCoroutines();
        StartCoroutine(Cor_销毁());
    }

    public void F_设置伤害(float 伤害, float 阴阳伤害, float 击退)
    {
        _C_攻击判断_自身._伤害 = 伤害;
        _C_攻击判断_自身._阴阳伤害 = 阴阳伤害;
        _C_攻击判断_自身._击退力度 = 击退;
    }

    protected IEnumerator Cor_销毁()
    {
        _SR_Model.DOFade(0, 0.15f);
        _SR_影子.DOFade(0, 0.15f);
        yield return new WaitForSeconds(0.15f);
        yield return null;
        _Tsf_Model.DOKill();
        _SR_Model.DOKill();
        _SR_影子.DOKill();
        Destroy(gameObject);
    }

    public virtual void F_发射_结束后销毁(Ease ease = Ease.InCubic, Action action = null)
    {
        StartCoroutine(Cor_发射_结束后销毁(ease, action));
    }
    protected IEnumerator Cor_发射_结束后销毁(Ease ease = Ease.InCubic, Action action = null)
    {
        yield return null;
        // Flight time is distance over speed: 4 units at 20 take 0.2 s. Above 0.35 s, the shadow
        // fade starts 0.25 s before arrival; otherwise it starts at launch.
        float 耗时 = _Dis / _飞行速度;
        _Tsf_Model.DOLocalMoveY(0, 耗时).SetEase(ease);
        transform.DOMove(_目标位置, 耗时).SetEase(ease);
        if (耗时 - 0.25f > 0.1f)
        {
            yield return new WaitForSeconds(耗时 - 0.25f);
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(耗时);
        }

        // The action runs 0.11 s after arrival. The object then stays 0.22 s, fades for 0.15 s and
        // is destroyed.
        yield return new WaitForSeconds(0.11f);
        action?.Invoke();
        yield return new WaitForSeconds(0.22f);
        _SR_Model.DOFade(0, 0.15f);
        _SR_影子.DOFade(0, 0.15f);
        yield return new WaitForSeconds(0.15f);
        yield return null;
        Destroy(gameObject);
    }
}
