/*
 * The starting platform. The first Player on layer 3 to enter disables the trigger, starts the
 * descent through the owner and, after 1.5 s, loses the solid collider while the sprite fades out
 * over 0.5 s. Every enable restores both colliders and full opacity.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class C_第一块开始平台 : MonoBehaviour
{
    public C_是马楼就下地狱100层 _C_是马楼就下地狱100层;
    public Collider2D _Co_触发器;
    public Collider2D _Co;
    public SpriteRenderer _SR;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 3 && collision.gameObject.CompareTag("Player"))
        {
            // The trigger is disabled first so the descent starts only once per reset.
            _Co_触发器.enabled = false;
            _C_是马楼就下地狱100层.F_玩家开始下地狱();
            Invoke(nameof(F_隐藏平台), 1.5f);
        }
    }

    void F_隐藏平台()
    {
        _Co.enabled = false;
        _SR.DOFade(0, 0.5f).OnComplete(() =>
        {
        });
    }

    private void OnEnable()
    {
        F_重置状态();
    }
    public void F_重置状态()
    {
        _Co_触发器.enabled = true;
        _Co.enabled = true;
        // Stops any fade still running before alpha is set to 1.
        _SR.DOKill();
        _SR.SetAlpha(1);

    }
}
