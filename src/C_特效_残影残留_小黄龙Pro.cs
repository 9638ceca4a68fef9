/*
 * Spawns fading afterimages of a sprite. While the component runs, a coroutine copies _SR's
 * current sprite, world transform, sorting order, rendering layer mask and material into a new
 * GameObject at each interval. It tints the copy with the next color from _List_Color and tweens
 * its alpha to zero over _残影持续时间, then destroys it. F_停止生成 halts spawning only, so copies already
 * made still fade out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

public class C_特效_残影残留_小黄龙Pro : MonoBehaviour
{
    public SpriteRenderer _SR;

    protected Coroutine _AAA;
    public List<Color> _List_Color;
    private int _CurrIndex;

    public float _残影间隔 = 0.1f;
    public float _残影持续时间 = 0.5f;

    private void OnEnable()
    {
        _AAA = StartCoroutine(AAA());
    }

    public void F_停止生成()
    {
        if (_AAA != null)
        {
            StopCoroutine(_AAA);
        }
    }

    protected virtual IEnumerator AAA()
    {
        yield return new WaitForEndOfFrame();
        // The interval is read once here, so changing _残影间隔 while the loop runs has no effect
        // until the coroutine is started again.
        var time1 = new WaitForSeconds(_残影间隔);

        while (true)
        {
            var go = new GameObject();
            go.transform.position = transform.position;
            go.transform.rotation = transform.rotation;
            go.transform.localScale = transform.lossyScale;
            var goSR = go.AddComponent<SpriteRenderer>();
            go.AddComponent<SortingGroup>();
            goSR.sprite = _SR.sprite;
            // The index advances before use, so the first afterimage takes the second color (index
            // 1). A one-color list keeps index 0, and an empty list fails on the lookup below.
            _CurrIndex += 1;
            if (_CurrIndex >= _List_Color.Count)
            {
                _CurrIndex = 0;
            }
            goSR.color = _List_Color[_CurrIndex];
            goSR.renderingLayerMask = _SR.renderingLayerMask;
            goSR.sortingOrder = _SR.sortingOrder;
            goSR.material = _SR.sharedMaterial;

            goSR
                .DOFade(0, _残影持续时间)
                .OnComplete(() =>
                {
                    Destroy(goSR.gameObject);
                });

            yield return time1;
        }
    }
}
