/*
 * Runs a two-stage spike attack. Each entry point first resets all spikes to hidden and stops any
 * running coroutine, then starts a coroutine. The coroutine raises the 毛刺 sprites in a staggered
 * 0.8 s wave and waits 1.33 s. It then scatters the 地刺 at random points inside an ellipse sized by
 * the damage area's local scale, raises them and briefly enables that area. Finally it sinks and
 * deactivates every spike. Cor_地刺出现_2 adds a second strike after a partial drop. F_设置伤害 sets
 * damage separately on the C_攻击判断 component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BELTELIO;
using UnityEngine;
using UnityEngine.Events;

public class EnemyAI_夜叉王_地刺 : MonoBehaviour
{
    public List<UnityEngine.Sprite> _List_毛刺图片;
    public List<UnityEngine.Sprite> _List_地刺图片;
    public EnemyAI_夜叉王_地刺_刺 _毛刺_Prefab;
    public EnemyAI_夜叉王_地刺_刺 _地刺_Prefab;
    public Transform _Tsf_毛刺;
    public Transform _Tsf_地刺;
    public C_攻击判断 _C_攻击判断;

    public int _毛刺数量 = 100;
    public int _地刺数量 = 100;

    public List<EnemyAI_夜叉王_地刺_刺> _List_毛刺 = new List<EnemyAI_夜叉王_地刺_刺>();
    public List<EnemyAI_夜叉王_地刺_刺> _List_地刺 = new List<EnemyAI_夜叉王_地刺_刺>();

    void Start()
    {
        // Deactivates both prefab objects, then puts every listed spike into its hidden state
        // before any attack runs.
        _毛刺_Prefab.gameObject.SetActive(false);
        _地刺_Prefab.gameObject.SetActive(false);
        
        F_隐藏刺();
    }

    /// <summary>
    /// The value goes straight into the damage area component and stays for later hits, since
    /// F_造成伤害 only toggles that object's active state.
    /// </summary>
    public void F_设置伤害(float 伤害)
    {
        _C_攻击判断._伤害 = 伤害;
    }

    public void F_地刺出现_1()
    {
        // Resetting and stopping coroutines first means a call made during a running attack starts
        // over from hidden positions instead of interleaving two sequences.
        F_隐藏刺();
        this.StopAllCoroutines();
        StartCoroutine(Cor_地刺出现_1());
    }
    public void F_地刺出现_2()
    {
        F_隐藏刺();
        this.StopAllCoroutines();
        StartCoroutine(Cor_地刺出现_2());
    }

    /// <summary>
    /// Each sprite child is pushed below its spike root, 毛刺 to y -1.8 and 地刺 to y -3.8; the
    /// coroutines tween to y 0 to reveal them and back to these values to hide them.
    /// </summary>
    void F_隐藏刺()
    {
        _C_攻击判断.gameObject.SetActive(false);

        foreach (var item in _List_毛刺)
        {
            item.gameObject.SetActive(false);
            item._SR.transform.localPosition = new Vector2(0, -1.8f);
        }

        foreach (var item in _List_地刺)
        {
            item.gameObject.SetActive(false);
            item._SR.transform.localPosition = new Vector2(0, -3.8f);
        }
    }

    /// <summary>
    /// Damage is live for a 0.2 s window; F_关闭伤害区域 is scheduled by its name string through Invoke,
    /// so renaming it silently breaks the call.
    /// </summary>
    void F_造成伤害()
    {
        _C_攻击判断.gameObject.SetActive(true);
        Invoke("F_关闭伤害区域", 0.2f);
    }

    void F_关闭伤害区域()
    {
        _C_攻击判断.gameObject.SetActive(false);
    }

    IEnumerator Cor_地刺出现_1()
    {
        for (int i = 0; i < _List_毛刺.Count; i++)
        {
            int k1 = i;
            _List_毛刺[i].gameObject.SetActive(true);
            _List_毛刺[i]._SR.sprite = _List_毛刺图片.GetRandom();

            var s = DOTween.Sequence();
            // The float casts keep k1/Count from truncating to 0; with 100 spikes, spike 50 waits
            // 50/100 × 0.8 = 0.4 s, giving a 0.8 s wave of 0.15 s rises.
            s.AppendInterval(((float)k1/ (float)_List_毛刺.Count) *0.8f);
            s.Append(_List_毛刺[i]._SR.transform.DOLocalMoveY(0, 0.15f));
            s.Play();
        }

        yield return new WaitForSeconds(1.33f);

        // The damage area's scale doubles as the scatter radii: a unit-circle point scaled by (4,
        // 2) lands with x in -4..4 and y in -2..2.
        var scalePos_X = _C_攻击判断.transform.localScale.x;
        var scalePos_Y = _C_攻击判断.transform.localScale.y;

        foreach (var item in _List_地刺)
        {
            item.gameObject.SetActive(true);
            var k1 = UnityEngine.Random.insideUnitCircle;
            k1.x = k1.x * scalePos_X;
            k1.y = k1.y * scalePos_Y;
            item.transform.localPosition = k1;
            // A random x sign mirrors about half the spikes horizontally.
            item.transform.localScale = new Vector3(UnityEngine.Random.value < 0.5 ? 1 : -1, 1, 1);
            item._SR.sprite = _List_地刺图片.GetRandom();
            item._SR.transform.DOLocalMoveY(0, 0.15f);
        }

        // The hit starts together with the 地刺's 0.15 s rise.
        F_造成伤害();

        yield return new WaitForSeconds(0.83f);

        foreach (var item in _List_地刺)
        {
            // A partial drop to y -1, short of the hidden -3.8, before the final retract.
            item._SR.transform.DOLocalMoveY(-1, 0.15f);
        }

        yield return new WaitForSeconds(0.83f);

        foreach (var item in _List_毛刺)
        {
            // Each lambda captures its own foreach variable, so each callback deactivates only its
            // spike once its 0.25 s sink ends.
            item._SR.transform.DOLocalMoveY(-1.8f, 0.25f).OnComplete(() =>
            {
                item.gameObject.SetActive(false);
            }
            );
        }

        foreach (var item in _List_地刺)
        {
            item._SR.transform.DOLocalMoveY(-3.8f, 0.25f).OnComplete(() =>
            {
                item.gameObject.SetActive(false);
            }
            );
        }
    }

    IEnumerator Cor_地刺出现_2()
    {
        // Same 毛刺 wave and 地刺 scatter as Cor_地刺出现_1; only the middle phase differs.
        for (int i = 0; i < _List_毛刺.Count; i++)
        {
            int k1 = i;
            _List_毛刺[i].gameObject.SetActive(true);
            _List_毛刺[i]._SR.sprite = _List_毛刺图片.GetRandom();

            var s = DOTween.Sequence();
            s.AppendInterval(((float)k1 / (float)_List_毛刺.Count) * 0.8f);
            s.Append(_List_毛刺[i]._SR.transform.DOLocalMoveY(0, 0.15f));
            s.Play();
        }

        yield return new WaitForSeconds(1.33f);

        var scalePos_X = _C_攻击判断.transform.localScale.x;
        var scalePos_Y = _C_攻击判断.transform.localScale.y;

        foreach (var item in _List_地刺)
        {
            item.gameObject.SetActive(true);
            var k1 = UnityEngine.Random.insideUnitCircle;
            k1.x = k1.x * scalePos_X;
            k1.y = k1.y * scalePos_Y;
            item.transform.localPosition = k1;
            item.transform.localScale = new Vector3(UnityEngine.Random.value < 0.5 ? 1 : -1, 1, 1);
            item._SR.sprite = _List_地刺图片.GetRandom();
            item._SR.transform.DOLocalMoveY(0, 0.15f);
        }

        F_造成伤害();

        yield return new WaitForSeconds(0.83f);

        foreach (var item in _List_地刺)
        {
            // A deeper drop to y -2, then back up to 0 with a second 0.2 s damage window 0.83 s
            // after the first.
            item._SR.transform.DOLocalMoveY(-2, 0.15f);
        }

        yield return new WaitForSeconds(0.83f);

        foreach (var item in _List_地刺)
        {
            item._SR.transform.DOLocalMoveY(0, 0.15f);
        }

        F_造成伤害();

        yield return new WaitForSeconds(0.83f);

        foreach (var item in _List_毛刺)
        {
            item._SR.transform.DOLocalMoveY(-1.8f, 0.25f).OnComplete(() =>
            {
                item.gameObject.SetActive(false);
            }
            );
        }

        foreach (var item in _List_地刺)
        {
            item._SR.transform.DOLocalMoveY(-3.8f, 0.25f).OnComplete(() =>
            {
                item.gameObject.SetActive(false);
            }
            );
        }
    }

    void F_显示毛刺()
    {
        while (_当前Index < _目标Index)
        {
            Debug.LogError(_当前Index);
            _List_毛刺[_当前Index].gameObject.SetActive(true);
            _当前Index = _当前Index + 1;
        }
    }

    private int _当前Index;
    private int _目标Index;
}
