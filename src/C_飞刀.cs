/*
 * A projectile whose model fades in when initialised, carries damage and knockback for its own hit
 * component, and on launch tweens its model to a local target with a cubic ease-in. The shadow
 * fades in so that it finishes around arrival. F_Init_生成 must run before either launch method,
 * because the flight time is computed from the distance it stores. F_发射 leaves the object alive
 * after arrival. F_发射_命中后销毁 waits, fades both sprites out and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;

// 黑手道人投掷的飞刀，飞向目标并在到达后可控制销毁
public class C_飞刀 : MonoBehaviour
{
    public Transform _Tsf_Model;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public C_攻击判断    _C_攻击判断_自身;

    public float _飞行速度 = 20f;

    private float _dis_距离;

    public void F_Init_生成(Vector2 pos, Vector2 dir, float dis)
    {
        // Only this distance sets the flight time; the tween's real path length is not measured.
        _dis_距离 = dis;

        _SR_影子.SetAlpha(0);
        _SR_Model.SetAlpha(0);
        _SR_Model.DOFade(1, 0.25f);

        _Tsf_Model.position = pos;
        _Tsf_Model.right = dir;
    }

    public void F_设置伤害(float 伤害, float 击退)
    {
        _C_攻击判断_自身._伤害     = 伤害;
        _C_攻击判断_自身._击退力度 = 击退;
    }

    /// <summary>飞到目标后不销毁，由外部控制时机销毁</summary>
    public void F_发射()
    {
        // Local zero is the root's own position, so the model flies back to wherever this object
        // was instantiated.
        StartCoroutine(Cor_发射(Vector2.zero));
    }

    /// <summary>飞到目标后延迟淡出并自行销毁</summary>
    public void F_发射_命中后销毁(Vector2 目标pos, float 延迟)
    {
        StartCoroutine(Cor_发射(目标pos, true, 延迟));
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    private IEnumerator Cor_发射(Vector2 目标pos, bool 需要销毁 = false, float 延迟 = 1f)
    {
        yield return null;

        // Flight time is distance over speed, e.g. 10 units at 20 per second gives T = 0.5 s.
        float T = _dis_距离 / _飞行速度;
        _Tsf_Model.DOLocalMove(目标pos, T).SetEase(Ease.InCubic);

        // When T is above 0.35 s, the shadow starts its 0.25 s fade so it ends exactly at arrival.
        // Shorter flights start the fade at once and wait T.
        if (T - 0.25f > 0.1f)
        {
            yield return new WaitForSeconds(T - 0.25f);
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(T);
        }

        if (需要销毁)
        {
            yield return null;
            // The delay is counted after arrival; the 0.16 s wait lets the 0.15 s fades finish
            // before Destroy.
            yield return new WaitForSeconds(延迟);
            _SR_Model.DOFade(0, 0.15f);
            _SR_影子.DOFade(0, 0.15f);
            yield return new WaitForSeconds(0.16f);
            Destroy(gameObject);
        }
    }
}
