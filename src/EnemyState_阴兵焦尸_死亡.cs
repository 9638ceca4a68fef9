/*
 * Handles the 阴兵焦尸 death. On entry it marks the data as dead, hides the health bar and passes the
 * last hit position to the component's F_死亡. Cor_死亡 plays a short hop away from the hit, then
 * disables the collider, plays 倒地, hides the shadow and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BELTELIO;

public class EnemyState_阴兵焦尸_死亡 : EnemyState_狼剑客
{
    public override void OnEnter()
    {
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        _Mono组件.F_死亡(_Mono._BeAttack_Pos);
    }

    public void F_死亡(Vector2 beAttack_Pos)
    {
        if (_Mono组件._Cor_死亡 != null)
        {
            _Mono组件.StopCoroutine(_Mono组件._Cor_死亡);
        }
        // Stops any death coroutine already stored on the component, so only one runs.
        _Mono组件._Cor_死亡 = _Mono组件.StartCoroutine(Cor_死亡(beAttack_Pos));
    }

    protected IEnumerator Cor_死亡(Vector2 beAttack_Pos)
    {
        _Ani.Play("死亡前跳跃");
        AudioManager.Instance.F_Play_SFX_小妖死亡();

        // Hops horizontally away from the hit at speed 18 while turning to face it. If both x
        // values are equal, the normalized vector is zero and there is no hop.
        _Rb2D.velocity = 18 * new Vector2(_Mono组件.transform.position.x - beAttack_Pos.x, 0).normalized;
        float x = Mathf.Abs(_Mono组件.transform.localScale.x);
        _Mono组件.transform.localScale = new Vector3(beAttack_Pos.x > _Mono组件.transform.position.x ? x : -x, x, x);
        yield return new WaitForSeconds(0.5f);
        // The collider stays on during the 0.5 s hop and is disabled only once the body stops.
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Rb2D.velocity = Vector2.zero;


        _Ani.Play("倒地");
        yield return new WaitForSeconds(0.75f);
        _Mono组件._SR_影子.SetAlpha(0);
        yield return new WaitForSeconds(0.7f);
        // Clears the stored handle before deactivation, so the StopCoroutine check finds nothing
        // left running.
        _Mono组件._Cor_死亡 = null;
        yield return null;
        _Mono组件.gameObject.SetActive(false);
    }

    public override void OnExit()
    {
    }

    public override void OnUpdate()
    {
    }
}
