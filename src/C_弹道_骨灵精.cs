/*
 * Lobbed projectile. Its body moves in a straight line toward a target point while the sprite
 * rises and then falls in local Y, spinning on every physics step. It destroys itself when the
 * fall tween ends, not through the base timer. The collider is on only while the sprite's local
 * height is below 2, so it hits near the ground.
 */
using DG.Tweening;
using BELTELIO;
using System.Collections.Generic;
using UnityEngine;

public class C_弹道_骨灵精 : C_弹道
{
    [SerializeField] protected SpriteRenderer _SR_Model;
    [SerializeField] protected List<Sprite> _List_投射物品;

    private void Start()
    {
        // The integer Random.Range excludes Count, so any entry can be picked. An empty list
        // throws here.
        _SR_Model.sprite = _List_投射物品[Random.Range(0, _List_投射物品.Count)];
    }

    private bool _有伤害;

    private void FixedUpdate()
    {
        // A fixed -8 degrees per physics step, so the spin rate follows the fixed timestep.
        _SR_Model.transform.Rotate(Vector3.forward, -8);
        if (_有伤害)
        {
            if (_SR_Model.transform.localPosition.y > 2)
            {
                _有伤害 = false;
                _Col2D.enabled = false;
            }
        }
        else
        {
            if (_SR_Model.transform.localPosition.y < 2)
            {
                _有伤害 = true;
                _Col2D.enabled = true;
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _SR_Model.transform.DOKill(false);
    }

    /// <summary>
    /// Unlike the base overload, the first argument is a target point, not a direction.
    /// </summary>
    public override void F_Init(Vector2 目标点, float 伤害)
    {
        _有伤害 = true;
        Vector2 offset = 目标点 - (Vector2)transform.position;
        float dis = offset.magnitude;
        Vector2 dir = offset / dis;
        _RB2D.velocity = dir * _speed;

        // Each half of the arc takes half the travel time. For example, dis 10 at speed 20 gives
        // 0.25 s up and 0.25 s down.
        float time1 = dis / _speed / 2;

        // Peak height is half the distance, clamped to 1..6. So dis 10 peaks at 5 and dis 20 peaks
        // at 6.
        float up = Mathf.Clamp(dis / 2, 1, 6);


        _SR_Model.transform.
            DOLocalMoveY(up, time1).SetEase(Ease.OutSine).
            OnComplete(() =>
            {
                // Falls to 0.6 rather than 0, then destroys itself, so its whole life is about dis
                // / speed.
                _SR_Model.transform.
                    DOLocalMoveY(0.6f, time1).SetEase(Ease.InOutCubic).
                    OnComplete(() =>
                    {
                        Destroy(this.gameObject);
                    });
            });

        _伤害 = 伤害;
    }
}
