/*
 * Fades every sprite under _Tsf_虚化层 to alpha 0.4 while any layer-3 collider overlaps, and back to
 * 1 when the last one leaves.
 */
using DG.Tweening;
using UnityEngine;

public class C_前景层 : MonoBehaviour
{
    public Transform _Tsf_虚化层;
    SpriteRenderer[] _List_SR_图层;
    private void Awake()
    {
        _List_SR_图层 = _Tsf_虚化层.GetComponentsInChildren<SpriteRenderer>();
        foreach (var item in _List_SR_图层)
        {
            // Starts every sprite opaque so the first fade goes from 1.
            item.color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// The number of layer-3 colliders inside. Fades run only on 0→1 and 1→0. For example, two
    /// enter (fade out, then nothing), one leaves (nothing), the other leaves (fade in).
    /// </summary>
    int Count;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            if (Count == 0)
            {
                foreach (var item in _List_SR_图层)
                {
                    item.DOFade(0.4f, 0.2f);
                }
            }
            Count++;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3)
        {
            Count--;
            if (Count == 0)
            {
                foreach (var item in _List_SR_图层)
                {
                    item.DOFade(1f, 0.2f);
                }
            }
        }
    }


}
