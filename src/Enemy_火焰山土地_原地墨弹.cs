/*
 * A ground ink ball that pops up and turns its hit check off after the first hit. After 0.4 s it
 * clears damage, stun and knockback, keeping _阴阳伤害 as a ground hit that cannot be dodged.
 */
using UnityEngine;

public class Enemy_火焰山土地_原地墨弹 : MonoBehaviour
{
    public C_攻击判断 _C_攻击判断;
    public Animator _Ani;

    public void F_Init()
    {
        _Ani.Play("弹出", 0);

        // On a hit, the animator flag is set and the hit check component is disabled.
        _C_攻击判断._攻击命中回调 += () =>
        {
            _Ani.SetBool("已经触发", true);
            _C_攻击判断.enabled = false;
        };
        Invoke(nameof(F_设置仅有阴阳伤害), 0.4f);
    }
    private void F_设置仅有阴阳伤害()
    {
        _C_攻击判断._伤害 = 0;
        _C_攻击判断._僵直伤害 = 0;
        _C_攻击判断._击退力度 = 0;
        _C_攻击判断._是地面伤害 = true;
        _C_攻击判断._可以被闪避 = false;
        _C_攻击判断._是强破坏力 = false;
        _C_攻击判断._开启僵直效果 = false;

    }
    public void F_设置伤害(float 伤害, float 阴阳伤害, float 击退)
    {
        _C_攻击判断._伤害 = 伤害;
        _C_攻击判断._阴阳伤害 = 阴阳伤害;
        _C_攻击判断._击退力度 = 击退;
    }

    public void F_延迟消失(float time)
    {
        Invoke(nameof(F_消失), time);
    }
    private void F_消失()
    {
        _Ani.Play("消失");
    }
}
