/*
 * Needle projectile whose launch paths wait for a fade or a turn before calling the base F_Init.
 * In the staged path, F_Init_初始状态 fades it in, F_Init_第一次瞄准 turns it, and F_Init_发射 fires.
 * F_Init_直接转向_直接发射 faces the direction and fires after a 0.2 s fade. The overridden F_Init fades
 * in while turning over 0.45 s and fires at the end. The collider stays off until launch, so the
 * needle cannot hit anything while it appears.
 */
using DG.Tweening;
using BELTELIO;
using UnityEngine;

public class C_弹道_电疗针 : C_弹道
{
    [SerializeField] protected Transform _Tsf_Model;
    [SerializeField] protected SpriteRenderer _SR;
    private Tween tween;

    public void F_Init_初始状态()
    {
        _Col2D.enabled = false;
        _SR.SetAlpha(0f);
        _SR.DOFade(1f, 0.23f);
    }

    public void F_Init_第一次瞄准(Vector2 dir)
    {
        Vector2 startRight = _Tsf_Model.right;
        // Tweens a float from 0 to 1, which lerps the model's right vector from its starting
        // heading to dir over 0.25 s. The tween is stored so that F_Init_发射 can kill it.
        tween = DOTween.To(()=>0,
            (x) =>
            {
                _Tsf_Model.right = Vector2.Lerp(startRight, dir, x);
            }, 1, 0.25f);
    }

    public void F_Init_发射(Vector2 dir, float 攻击力)
    {

        // If an aim turn was started, it is killed, and a 0.1 s turn begins from the current
        // heading to dir.
        if (tween != null)
        {
            tween.Kill();

            Vector2 startRight = _Tsf_Model.right;
            DOTween.To(()=>0,
                (x) =>
                {
                    _Tsf_Model.right = Vector2.Lerp(startRight, dir, x);
                }, 1, 0.1f);
        }

        _Tsf_Model.right = dir;
        _Col2D.enabled = true;
        base.F_Init(dir, 攻击力);
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_发射();
    }

    public void F_Init_直接转向_直接发射(Vector2 dir, float 攻击力)
    {
        _Col2D.enabled = false;
        _SR.SetAlpha(0f);
        _Tsf_Model.right = dir;

        _SR.DOFade(1f, 0.2f).OnComplete(() =>
        {
            _Col2D.enabled = true;
            // base.F_Init calls C_弹道's version directly, so this class's own F_Init override, with
            // its 0.45 s turn, is not re-entered.
            base.F_Init(dir, 攻击力);
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_发射();
        });
    }

    public override void F_Init(Vector2 dir, float 攻击力)
    {
        _Col2D.enabled = false;
        _SR.SetAlpha(0f);
        Vector2 startRight = _Tsf_Model.right;

        _SR.DOFade(1f, 0.23f);
        // The turn takes 0.45 s, longer than the 0.23 s fade. Velocity, collider and sound all
        // wait until the turn ends.
        DOTween.To(() => 0,
            (x) =>
            {
                _Tsf_Model.right = Vector2.Lerp(startRight, dir, x);
            }, 1, 0.45f).OnComplete
            (() => 
            {
                _Col2D.enabled = true;
                base.F_Init(dir, 攻击力);
                BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_发射();
            });
    }
}
