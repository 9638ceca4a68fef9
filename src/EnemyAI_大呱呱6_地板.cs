/*
 * Runs a row of spikes that rise one after another and then sink, together with an animated damage
 * area whose damage is set from outside. Init sorts the spikes and hides them. F_掀地板_准备 partly
 * raises the near spikes, and F_地刺出现_1 resets everything and plays the full wave as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyAI_大呱呱6_地板 : MonoBehaviour
{
    public List<Sprite> _List_地刺图片;

    public EnemyAI_夜叉王_地刺_刺 _地刺_Prefab;
    public Transform _Tsf_地刺;
    public C_攻击判断 _C_攻击判断;
    public Animator _Ani_伤害区域;
    public int _地刺数量 = 100;

    public List<EnemyAI_夜叉王_地刺_刺> _List_地刺;
    public void Init()
    {
        _地刺_Prefab.gameObject.SetActive(false);
        // Sorting by local x makes the wave raise the spikes left to right in local space.
        _List_地刺 = _List_地刺.OrderBy(i => i.transform.localPosition.x).ToList();
        F_隐藏刺();
    }

    #region 对外接口

    /// <summary>
    /// 设置招式伤害
    /// </summary>
    /// <param name="伤害"></param>
    public void F_设置伤害(float 伤害)
    {
        _C_攻击判断._伤害 = 伤害;
    }

    /// <summary>
    /// 地刺出现
    /// </summary>
    public void F_地刺出现_1()
    {
        // Stopping and hiding first lets a repeated call restart the wave rather than run two
        // waves at once.
        StopAllCoroutines();

        F_隐藏刺();

        StartCoroutine(Cor_地刺出现_1());
    }

    #endregion

    #region 内部实现

    /// <summary>
    /// 隐藏刺
    /// </summary>
    private void F_隐藏刺()
    {
        _Ani_伤害区域.Play("大呱呱6_地板_伤害区域_无", 0, 0);
        foreach (var i in _List_地刺)
        {
            i.gameObject.SetActive(false);
            i._SR.transform.localPosition = new Vector2(0, -2);
            //随机一个图片
            i._SR.sprite = _List_地刺图片.GetRandom();
            i._SR.SetAlpha(0);
            i._SR_影子.SetAlpha(0);
        }
    }

    /// <summary>
    /// 掀地板准备
    /// </summary>
    public void F_掀地板_准备()
    {
        foreach (var i in _List_地刺)
        {
            //范围5
            if (i.transform.localPosition.x < 5)
            {
                i.gameObject.SetActive(true);
                i._SR.transform.DOLocalMoveY(-0.5f, 0.5f);
                i._SR.DOFade(1, 0.3f);
                i._SR_影子.DOFade(1, 0.3f);
            }
        }
    }

    IEnumerator Cor_地刺出现_1()
    {
        _Ani_伤害区域.Play("大呱呱6_地板_伤害区域", 0, 0);
        foreach (var i in _List_地刺)
        {
            i.gameObject.SetActive(true);
            // Each spike overshoots to y 2 over 0.4 s and then settles at -0.2. With the 0.025 s
            // stagger, 40 spikes need 1 s for all of them to start.
            i._SR.transform.DOLocalMoveY(2f, 0.4f).OnComplete(() => { i._SR.transform.DOLocalMoveY(-0.2f, 0.4f); });
            i._SR.DOFade(1, 0.2f);
            i._SR_影子.DOFade(1, 0.2f);
            yield return new WaitForSeconds(0.025f);
        }
        // After this pause, shadows fade out over 1 s and sprites sink to -2 over 1.25 s, and then
        // each spike is disabled.
        yield return new WaitForSeconds(1.83f);
        foreach (var i in _List_地刺)
        {
            i._SR_影子.DOFade(0, 1);
            i._SR.transform.DOLocalMoveY(-2f, 1.25f).OnComplete(() => { i.gameObject.SetActive(false); });
        }
    }
    #endregion
}
