/*
 * A clone spawned by the boss. F_初始化 stores its target and hit values and plays one of three
 * attack animations. The F_招式_ methods aim at the target's current position, face that way and set
 * the rigidbody velocity along that direction at a default speed of 15.
 */
using UnityEngine;

public class EnemyAI_大圣残躯_分身 : MonoBehaviour
{
    Transform _Tsf_目标;
    public Vector2 _目标位置 { get; private set; }
    public Vector2 _攻击方向 { get; private set; }
    public float _Speed1 { get; set; }
    public Animator _Ani;
    public C_攻击判断 _C_攻击判断;
    Rigidbody2D _Rb2D;
    void Start()
    {
        _Rb2D = GetComponent<Rigidbody2D>();
    }

    public void F_招式_更新攻击方向()
    {

        _目标位置 = _Tsf_目标.position;
        var 自身位置 = (Vector2)transform.position;
        _攻击方向 = (_目标位置 - 自身位置).normalized;
    }
    public void F_招式_更新攻击方向_同步朝向()
    {
        F_招式_更新攻击方向();
        // The clone faces right only when the target is to its right; a target with exactly the
        // same x faces left.
        transform.localScale = new Vector3(_攻击方向.x > 0f ? 1 : -1, 1f, 1f);
    }
    public void F_招式_设置刚体速度(float speed = 15f)
    {
        _Speed1 = speed;
        _Rb2D.velocity = _攻击方向 * speed;
    }
    public void F_招式_更新攻击方向_同步朝向_设置刚体速度(float speed = 15f)
    {
        F_招式_更新攻击方向_同步朝向();
        F_招式_设置刚体速度(speed);
    }
    public void F_初始化(int 招式index, Transform tsf_目标, float 伤害, float 击退)
    {
        _Tsf_目标 = tsf_目标;
        _C_攻击判断._伤害 = 伤害;
        _C_攻击判断._击退力度 = 击退;
        // Index 2 and 3 select their own animations, and any other index falls back to 攻击_1.
        if (招式index == 2)
        {
            _Ani.Play("攻击_2");
        }
        else if (招式index == 3)
        {
            _Ani.Play("攻击_3");
        }
        else
        {
            _Ani.Play("攻击_1");
        }
    }
}
