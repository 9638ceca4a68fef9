/*
 * Makes the object bob 1.5 units up and back every 0.6 seconds, forever, and kills the tween when
 * the object is destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class C_上下浮动 : MonoBehaviour
{
    void Start()
    {
        transform.DOMoveY(transform.position.y + 1.5f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    private void OnDestroy()
    {
        transform.DOKill();
    }

}
