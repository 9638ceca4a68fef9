/*
 * Arrow projectile. It turns its model and shadow to the firing direction and stores that
 * direction, so its F_反弹 can point the model backward.
 */
using BELTELIO;
using UnityEngine;

public class C_弹道_弓箭 : C_弹道
{
    [SerializeField] public Transform _Tsf_Model;
    [SerializeField] protected Transform _Tsf_影子;
    /// <summary>
    /// Set only by the two F_Init overloads overridden here.
    /// </summary>
    private Vector2 _Dir;

    public override void F_Init(Vector2 dir, float 攻击力)
    {
        base.F_Init(dir, 攻击力);
        _Dir = dir;
        _Tsf_Model.right = dir;
        _Tsf_影子.right = dir;
    }
    public override void F_Init(Vector2 dir, float 攻击力, IBeAttack 排除对象)
    {
        base.F_Init(dir, 攻击力, 排除对象);
        _Dir = dir;
        _Tsf_Model.right = dir;
        _Tsf_影子.right = dir;
    }

    /// <summary>
    /// Turns the model back along the direction F_Init stored.
    /// </summary>
    protected override void F_反弹(int 阵营)
    {
        // Only the model is flipped, and the shadow keeps its heading. The remaining lines repeat
        // the base reflection without calling it.
        _Tsf_Model.right = -_Dir;
        _RB2D.velocity *= -1;
        _伤害 *= 3;
        _阵营 = 阵营;
        BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_反弹箭();
    }
}
