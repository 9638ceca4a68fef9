/*
 * Sword-wave projectile. For the two damage-taking F_Init overloads, it runs the base setup and
 * then points its model and shadow along the firing direction.
 */
using BELTELIO;
using UnityEngine;

public class C_弹道_剑气 : C_弹道
{
    [SerializeField]protected Transform _Tsf_Model;
    [SerializeField] protected Transform _Tsf_影子;

    public override void F_Init(Vector2 dir, float 攻击力)
    {
        base.F_Init(dir, 攻击力);
        _Tsf_Model.right = dir;
        _Tsf_影子.right = dir;
    }

    public override void F_Init(Vector2 dir, float 攻击力, float 阴阳伤害)
    {
        base.F_Init(dir, 攻击力, 阴阳伤害);
        _Tsf_Model.right = dir;
        _Tsf_影子.right = dir;
    }
}
