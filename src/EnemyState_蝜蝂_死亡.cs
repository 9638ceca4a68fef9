/*
 * Plays the boss's death over about four seconds: it disables the body collider, removes the
 * health bar, and turns to face the last hit's position. After 0.5 seconds it stops and plays the
 * fall animation, and 2 seconds later it runs the boss's vanish callback. It then blinks five
 * times and destroys the object.
 */
using BELTELIO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
public class EnemyState_蝜蝂_死亡 : EnemyState_Boss_死亡
{
    protected override IEnumerator Cor_死亡()
    {
        _Rb2D.drag = 5;
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Mono_Boss.F_删除血条();

        _Ani.Play("受击");
        _Mono.transform.localScale = new Vector3(_Mono._BeAttack_Pos.x > _Mono.transform.position.x ? 1 : -1, 1, 1);
        yield return new WaitForSeconds(0.5f);
        _Rb2D.velocity = Vector2.zero;

        _Ani.Play("倒地");
        yield return new WaitForSeconds(2);
        _Mono_Boss.F_Action_Boss死亡_消失后();

        var delay = new WaitForSeconds(0.1f); // 预先缓存延迟对象
        // Five rounds of hide and show with a 0.1 delay each, about 1 second in all.
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return delay;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return delay;
        }

        // Waiting one more frame before the object is destroyed.
        yield return null;
        Object.Destroy(_Mono.gameObject);
    }
}
