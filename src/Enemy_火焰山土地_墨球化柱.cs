/*
 * Holds the hit check and animator for an ink pillar. F_设置伤害 writes damage, _阴阳伤害 and knockback
 * onto the hit check, and F_Init does nothing.
 */
using UnityEngine;

public class Enemy_火焰山土地_墨球化柱 : MonoBehaviour
{
    public C_攻击判断 _C_攻击判断;
    public Animator _Ani;

    public void F_Init()
    {
    }

    public void F_设置伤害(float 伤害, float 阴阳伤害, float 击退)
    {
        _C_攻击判断._伤害 = 伤害;
        _C_攻击判断._阴阳伤害 = 阴阳伤害;
        _C_攻击判断._击退力度 = 击退;
    }


}
