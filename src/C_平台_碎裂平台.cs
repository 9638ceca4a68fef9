/*
 * The first Player-tagged collision starts a timer; after _触发后几秒碎裂 seconds the collider turns off
 * and the sprite fades out over 0.5 s.
 */
using DG.Tweening;
using UnityEngine;

public class C_平台_碎裂平台 : C_平台
{
    public SpriteRenderer _SR;
    public Collider2D _Co;

    public float _触发后几秒碎裂 = 1.5f;

    bool _已经碎裂;

    public void F_碎裂()
    {
        // Set before the delay so further collisions during the countdown queue no extra Invokes.
        _已经碎裂 = true;

        Invoke(nameof(F_隐藏平台), _触发后几秒碎裂);
    }

    void F_隐藏平台()
    {
        _Co.enabled = false;

        _SR.DOFade(0, 0.5f).OnComplete(() => { });
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (_已经碎裂)
        {
            return;
        }

        //只有玩家能触发
        if (collision.gameObject.CompareTag("Player"))
        {
            F_碎裂();
        }
    }
}
