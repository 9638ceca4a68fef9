/*
 * Runs a homing projectile. F_Init_生成 stores the target and hooks the hitbox, F_到达预备位置 tweens it
 * to a staging point and height, and F_延时发射 starts the chase after a delay. During the chase,
 * Update moves it and turns it toward the target until the total angle turned reaches _最大旋转角度.
 * After _追击时间 it fades and destroys itself, or sooner on a hit.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections;
using UnityEngine;

public class Enemy_火焰山土地_追踪墨弹 : MonoBehaviour
{
    /// <summary>
    /// 风弹的飞行速度
    /// </summary>
    public float _飞行速度 = 10f;
    /// <summary>
    /// 转弯速度
    /// </summary>
    public float _转弯速度 = 10f;
    /// <summary>
    /// How long the chase lasts; the model's descent to height 0 is timed to the same value.
    /// </summary>
    public float _追击时间 = 5f;
    /// <summary>
    /// 最大转向角度
    /// </summary>
    public float _最大旋转角度 = 50;

    public Transform _Tsf_Model;
    public Transform _Tsf_影子;
    public SpriteRenderer _SR_Model;
    public SpriteRenderer _SR_影子;
    public C_攻击判断 _C_攻击判断_自身;
    private Transform _Tsf_目标;

    bool _追击玩家;
    Vector3 _Dir;
    /// <summary>
    /// 已经旋转的角度
    /// </summary>
    float _已经旋转;

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
    public void F_Init_生成( Transform tsf_目标)
    {
        _Tsf_目标 = tsf_目标;
        _SR_影子.SetAlpha(0);
        _SR_Model.SetAlpha(0);
        _SR_影子.DOFade(1, 0.2f);
        _SR_Model.DOFade(1, 0.2f);
        _追击玩家 = false;
        _C_攻击判断_自身._攻击命中回调 += F_命中销毁;
    }

    public void F_命中销毁()
    {
        // Stopping coroutines cancels F_发射, so its own fade-and-destroy cannot run alongside
        // Cor_销毁. _追击玩家 is not cleared, so the shot keeps moving during the fade.
        StopAllCoroutines();
        StartCoroutine(Cor_销毁());
    }

    public void F_到达预备位置(Vector2 pos, float 高度)
    {
        transform.DOMove(pos, 0.2f);
        _Tsf_Model.DOLocalMoveY(高度, 0.2f);
    }

    public void F_延时发射(float time)
    {
        StartCoroutine(F_发射(time));
    }

    IEnumerator F_发射(float time)
    {
        // Delays shorter than 0.05 s are raised to 0.05 s.
        if (time < 0.05f)
            yield return new WaitForSeconds(0.05f);
        else
            yield return new WaitForSeconds(time);
        // Without a target from F_Init_生成, the shot falls back to GameManager.Instance._PC.
        if (_Tsf_目标 == null)
            _Tsf_目标 = GameManager.Instance._PC.transform;
        _已经旋转 = 0f;
        _Dir = ((Vector2)(_Tsf_目标.position - transform.position)).normalized;
        _Tsf_Model.DOLocalMoveY(0, _追击时间).SetEase(Ease.InCubic);
        _追击玩家 = true;
        yield return new WaitForSeconds(_追击时间);
        _追击玩家 = false;

        yield return null;
        _SR_Model.DOFade(0, 0.15f);
        _SR_影子.DOFade(0, 0.15f);
        yield return new WaitForSeconds(0.15f);
        yield return null;
        _Tsf_Model.DOKill();
        _SR_Model.DOKill();
        _SR_影子.DOKill();
        Destroy(gameObject);
    }

    IEnumerator Cor_销毁()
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

    void Update()
    {
        if (_追击玩家)
        {
            float deltaTime = Time.deltaTime;
            transform.position += _Dir * deltaTime * _飞行速度;
            // Turning stops once the accumulated angle reaches the limit; the shot then flies
            // straight.
            if (_已经旋转 < _最大旋转角度)
            {
                Vector3 dir = _Dir;
                // The Slerp factor is deltaTime*_转弯速度, e.g. 0.016*10 = 0.16 of the way per frame.
                // The angle actually turned is added afterwards, so the total can pass the limit
                // by one frame's turn.
                _Dir = Vector3.Slerp(_Dir, ((Vector2)(_Tsf_目标.position - transform.position)).normalized, deltaTime * _转弯速度);
                _已经旋转 += Vector2.Angle(dir, _Dir);
            }
        }
    }

    public void F_设置伤害(float 伤害, float 阴阳伤害, float 击退)
    {
        _C_攻击判断_自身._伤害 = 伤害;
        _C_攻击判断_自身._阴阳伤害 = 阴阳伤害;
        _C_攻击判断_自身._击退力度 = 击退;
    }
}
