/*
 * A falling projectile effect. F_Init_生成 puts the model at the launch point, hides the sprites and
 * derives a flight time from distance. F_发射_结束后销毁 tweens the model to its local origin, where the
 * shadow sits, fades in the shadow and warning area, runs an optional landing callback, then fades
 * out and destroys the object. F_命中销毁 ends the flight early with a short fade and destroy.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_火焰山_天降火球特效 : MonoBehaviour
{
    public Transform _Tsf_Model;
    public Transform _Tsf_影子;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public SpriteRenderer _SR_红色范围;
    public float _飞行速度 = 20;
    public bool _命中销毁 = true;
    private Ease _运动曲线 = Ease.InCubic;

    protected float _Dis;      //距离
    protected float _飞行时间;
    protected Vector2 _目标位置;
    private AnimationCurve _Ani_运动曲线;

    protected void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void F_Init_生成(Vector2 目标位置, Vector2 发射位置, AnimationCurve ani_运动曲线 = null)
    {
        _Dis = Vector2.Distance(目标位置, 发射位置);
        // At the default speed of 20, a distance of 5 gives 0.25 s, raised to 0.66; a distance of
        // 200 gives 10, cut to 6.5.
        _飞行时间 = Mathf.Clamp(_Dis / _飞行速度, 0.66f, 6.5f); //飞行时间
        _Ani_运动曲线 = ani_运动曲线;

        _SR_影子.SetAlpha(0);
        _SR_Model.SetAlpha(0);
        _SR_红色范围.SetAlpha(0);
        _SR_Model.DOFade(1, 0.2f);
        _Tsf_Model.position = 发射位置;
        // The shadow sits at the object's local origin, the point the model flies to.
        _Tsf_影子.localPosition = Vector2.zero;
    }

    public void F_命中销毁()
    {
        // Stopping the coroutines ends the flight sequence before the short destroy sequence
        // starts.
        StopAllCoroutines();
        StartCoroutine(Cor_销毁());
    }

    public virtual void F_发射_结束后销毁(System.Action action = null)
    {
        StartCoroutine(Cor_发射_结束后销毁(action));
    }
    protected IEnumerator Cor_发射_结束后销毁(System.Action action = null)
    {
        _SR_红色范围.DOFade(0.5235294f, 0.33f);
        yield return null;
        // Without a custom curve, both axes use InCubic; with one, x moves linearly and y follows
        // the curve.
        if (_Ani_运动曲线 == null)
        {
            _Tsf_Model.transform.DOLocalMove(Vector2.zero, _飞行时间).SetEase(_运动曲线);
        }
        else
        {
            _Tsf_Model.transform.DOLocalMoveX(0, _飞行时间).SetEase(Ease.Linear);
            _Tsf_Model.transform.DOLocalMoveY(0, _飞行时间).SetEase(_Ani_运动曲线);
        }
        
        // For flights longer than 0.35 s the shadow fades in over the last 0.25 s. Shorter flights
        // start the fade at launch.
        if(_飞行时间 - 0.25f > 0.1f)
        {
            yield return new WaitForSeconds(_飞行时间 - 0.25f);
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(0.25f);
        }
        else
        {
            _SR_影子.DOFade(1, 0.25f);
            yield return new WaitForSeconds(_飞行时间);
        }

        _SR_红色范围.DOFade(0, 0.15f);
        // The callback fires at landing, after the flight time and before the fade-out.
        action?.Invoke();
        yield return new WaitForSeconds(0.22f);

        _SR_Model.DOFade(0, 0.15f);
        _SR_影子.DOFade(0, 0.15f);
        yield return new WaitForSeconds(0.15f);

        yield return null;

        Destroy(gameObject);
    }

    protected IEnumerator Cor_销毁()
    {
        _SR_Model.DOFade(0, 0.15f);
        _SR_影子.DOFade(0, 0.15f);
        yield return new WaitForSeconds(0.15f);

        yield return null;
        Destroy(gameObject);
    }
}
