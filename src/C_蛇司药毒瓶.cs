/*
 * Throws a bottle in a straight line to a target point while the child model arcs along the curve
 * _AC, and spawns a pool of venom where it lands. Landing happens when the move tween completes or
 * when the bottle touches a collider tagged Player. Landing stops both tweens and spawns the venom
 * with this bottle's faction and damage settings. The bottle object is then destroyed 0.25 s
 * later.
 */
using DG.Tweening;
using UnityEngine;

public class C_蛇司药毒瓶 : MonoBehaviour
{

    public Transform _Tsf_Model;
    public float _飞行速度 = 5;
    int _阵营 = 2;
    public float _每次伤害 = 5;
    public float _频率 = 0.2f;
    public float _持续时间 = 8;

    public C_大呱呱4_毒液 _毒液_Prefab;

    public AnimationCurve _AC;
    public void F_Init(Vector2 目标位置, int 阵营 = 2)
    {
        // Flight time is distance divided by speed, for example 10 units at speed 5 takes 2 s. The
        // arc tween and the ground tween share this time, so they finish together.
        float time = Vector2.Distance(目标位置, transform.position) / _飞行速度;
        _阵营 = 阵营;
        _Tsf_Model.DOLocalMoveY(0, time).SetEase(_AC);
        transform.DOMove(目标位置, time).SetEase(Ease.Linear).OnComplete(() => F_爆炸());
    }
    public void F_Init(Vector2 目标位置,float 每秒伤害, float 频率,float 持续时间 ,int 阵营)
    {
        float time = Vector2.Distance(目标位置, transform.position) / _飞行速度;
        _阵营 = 阵营;

        // The tick interval is kept between 0.1 s and 1 s. Per-tick damage is the per-second
        // damage times that interval, for example 10 per second at 0.2 s gives 2 per tick.
        _频率 = Mathf.Clamp(频率,0.1f,1f);
        _持续时间 = 持续时间;
        _每次伤害 = 每秒伤害 * _频率;


        _Tsf_Model.DOLocalMoveY(0, time).SetEase(_AC);
        transform.DOMove(目标位置, time).SetEase(Ease.Linear).OnComplete(
            () => F_爆炸());
    }
    void F_爆炸()
    {
        // Killing both tweens stops them from moving the bottle during the 0.25 s before it is
        // destroyed.
        _Tsf_Model.DOKill();
        transform.DOKill();
        F_生成一个毒液();
        Destroy(gameObject, 0.25f);
    }

    void F_生成一个毒液()
    {
        var 毒液 = Instantiate(_毒液_Prefab, transform.position, Quaternion.identity);
        毒液.F_Init(_阵营, _每次伤害, _频率, _持续时间);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Player"))
        {
            F_爆炸();
        }
    }
}
