/*
 * Plays the snow zombie's death. It marks the enemy dead, then runs a coroutine stored in
 * _Mono组件._Cor_死亡, so a repeated entry stops the earlier run first. The coroutine knocks the body
 * back, replays attack moves 1 and 2, disables the collider, blinks the sprites and deactivates
 * the object.
 */
using System.Collections;
using DG.Tweening; // 引入DOTween命名空间
using UnityEngine;
using BELTELIO;

/// <summary>
/// 僵尸死亡行为的协程
/// </summary>
public class EnemyState_雪僵尸_死亡 : EnemyState_狼剑客
{
    /// <summary>
    /// 当进入状态时会调用此方法。
    /// </summary>
    public override void OnEnter()
    {
        // 1. 设置通用状态
        _Data._Is死亡 = true;
        _Data.F_设置UI血量(1, 1, false);
        // Damage is set here because the death sequence replays attack moves that hit.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        // 2. 停止任何可能正在运行的旧协程
        if (_Mono组件._Cor_死亡 != null)
        {
            _Mono组件.StopCoroutine(_Mono组件._Cor_死亡);
        }

        // 3. 启动新的死亡协程
        _Mono组件._Cor_死亡 = _Mono组件.StartCoroutine(Cor_死亡(_Mono._BeAttack_Pos));
    }

    /// <summary>
    /// 死亡流程的协程
    /// </summary>
    /// <param name="beAttack_Pos">攻击发生时的世界坐标</param>
    /// <returns></returns>
    protected IEnumerator Cor_死亡(Vector2 beAttack_Pos)
    {
        _Ani.Play("受击");
        AudioManager.Instance.F_Play_SFX_小妖死亡();
        // Knocks the body back horizontally at speed 9, away from the hit point. An equal x gives
        // zero.
        _Rb2D.velocity =  new Vector2(_Mono组件.transform.position.x - beAttack_Pos.x,0).normalized * 9;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono组件.transform.localScale = new Vector3(beAttack_Pos.x > _Mono组件.transform.position.x ? scale : -scale, scale, scale);
        yield return new WaitForSeconds(0.3f);
        // The cast requires the state registered under 攻击 to be an EnemyState_雪僵尸_攻击.
        var 雪僵尸攻击状态 = (EnemyState_雪僵尸_攻击)_Mono._FSM.states[EnemyStateName_Type.攻击];
        yield return _Data._Mono组件.StartCoroutine(雪僵尸攻击状态.Cor_攻击_1());
        yield return _Data._Mono组件.StartCoroutine(雪僵尸攻击状态.Cor_攻击_2());
        yield return new WaitForSeconds(0.2f);
        _Mono组件._Co2D_自身碰撞器.enabled = false;
        _Rb2D.velocity =  Vector2.zero;
        yield return new WaitForSeconds(0.8f);
        WaitForSeconds wait1 = new WaitForSeconds(0.1f);
        // Blinks in five cycles of 0.1 s hidden and 0.1 s shown, 1 s in total, reusing one wait
        // object.
        for (int i = 0; i < 5; i++)
        {
            _Mono组件._SR_Model.SetAlpha(0);
            _Mono组件._SR_影子.SetAlpha(0);
            yield return wait1;
            _Mono组件._SR_Model.SetAlpha(1);
            _Mono组件._SR_影子.SetAlpha(1);
            yield return wait1;
        }
        _Mono组件._Cor_死亡 = null;
        // 禁用 AI 物体
        yield return null;
        _Mono组件.gameObject.SetActive(false);
    }


    public override void OnExit() { }
    public override void OnUpdate() { }
}
