/*
 * On a collision with a Player-tagged object that has a PlayerController, applies jump height 2
 * and plays the bounce animation.
 */
using UnityEngine;

public class C_平台_弹跳平台 : C_平台
{
    public Animator _Ani_弹跳平台;

    private void OnCollisionEnter2D(Collision2D collision)
    {

        //玩家碰撞后播放动画(包括反弹移速)
        if (collision.gameObject.CompareTag("Player"))
        {
            if (collision.gameObject.TryGetComponent(out PlayerController pc))
            {
                pc.F_外部施加跳跃高度(2.0f);
                _Ani_弹跳平台.Play("弹跳平台_弹");
            }
        }
    }
}
