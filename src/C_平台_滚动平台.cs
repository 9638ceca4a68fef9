/*
 * While a Player-tagged object with a PlayerController is inside the trigger, each physics step
 * pushes that player's Rigidbody2D sideways.
 */
using UnityEngine;

public class C_平台_滚动平台 : C_平台
{
    public float _速度 = 10.0f;

    bool _玩家进入;

    Rigidbody2D _PCRb;

    private void FixedUpdate()
    {
        if (_玩家进入)
        {
            // Scaling by mass makes each impulse a fixed velocity change of _速度 per step, whatever
            // the mass; a negative _速度 pushes left.
            _PCRb.AddForce(new Vector2(_速度, 0.0f) * _PCRb.mass, ForceMode2D.Impulse);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (collision.gameObject.TryGetComponent(out PlayerController pc))
            {
                _玩家进入 = true;
                _PCRb = pc._Data._Mono组件._Rb2D;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            if (collision.gameObject.TryGetComponent(out PlayerController pc))
            {
                _玩家进入 = false; 
            }
        }
    }
}
