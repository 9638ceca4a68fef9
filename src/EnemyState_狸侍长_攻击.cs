/*
 * Attack state for the 狸侍长. On entry it stops, sets hit damage from the enemy's attack value and
 * starts one of three coroutines at random: 40% double strike, 40% thrust, 20% triple strike. Each
 * coroutine ends by switching to 站立. Aiming reads the owner's _目标位置, which may track the player
 * directly. OnExit stops the running coroutine and restores drag and layer collision, because a
 * state change can interrupt a thrust midway.
 */
using System.Collections;
using UnityEngine;

public class EnemyState_狸侍长_攻击 : EnemyState_狼剑客
{
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        _Mono_狸侍长 = (EnemyAI_狸侍长)_Mono;
        return this;
    }

    private EnemyAI_狸侍长 _Mono_狸侍长;

    private Vector2 _目标位置;
    private Vector2 _攻击方向;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        float value = Random.value;
        if (value < 0.4f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连击());
        }
        else if (value < 0.8f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_突刺());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_三连击());
        }
    }
    private Coroutine _Cor_攻击;

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _Data._StartDrag;
        Physics2D.IgnoreLayerCollision(6, 3, false); //恢复为碰撞
    }

    /// <summary>
    /// Re-aims at the target and flips the sprite to face it, keeping the magnitude of its scale.
    /// </summary>
    private protected void F_更新攻击方向()
    {
        _目标位置 = _Mono_狸侍长._目标位置;
        Vector2 Pos = _Mono.transform.position;
        _攻击方向 = (_目标位置 - Pos).normalized;
        float length = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? length : -length, length, length);
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// 突刺
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator Cor_突刺()
    {
        F_更新攻击方向();

        _Ani.Play("突刺");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.325f));
        // Aim is refreshed after the wind-up so the lunge follows a target that moved.
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向 * 50;
        //进入无碰撞状态
        Physics2D.IgnoreLayerCollision(6, 3, true);
        _Rb2D.drag = 0f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.333f));

        Physics2D.IgnoreLayerCollision(6, 3, false); //恢复为碰撞
        _Rb2D.drag = _Data._StartDrag;

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 二连击
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator Cor_二连击()
    {
        F_更新攻击方向();
        _Ani.Play("二连击");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.11f));
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.31f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 25;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.31f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 三连击
    /// </summary>
    /// <returns></returns>
    protected virtual IEnumerator Cor_三连击()
    {
        F_更新攻击方向();
        _Ani.Play("三连击");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.4f));

        F_更新攻击方向();
        // Teleports onto the target position taken by the second aim update. Then, with a 60%
        // chance, it plays the third hit for 17/34 = 0.5 s.
        _Mono组件.transform.position = _目标位置;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));
        if (Random.value < 0.6f)
        {
            _Ani.Play("三连击_3");
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(17f / 34f));
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
