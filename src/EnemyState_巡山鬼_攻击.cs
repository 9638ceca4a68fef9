/*
 * Attack state that picks one of three coroutine routines on entry; each aims at _Pos_追击目标位置,
 * plays a clip and drives _Rb2D through timed velocity bursts before handing control to 站立 or 追击.
 * The running routine is held in _Cor_攻击 so OnEnter and OnExit can stop it, and OnExit also
 * restores drag and layer collision.
 */
using System.Collections;
using UnityEngine;

public class EnemyState_巡山鬼_攻击 : EnemyState_狼剑客
{
    Vector2 _目标位置;
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;

        //重置Cor
        if (_Cor_攻击 != null)
        {
            // Stops a routine left from an earlier entry; the handle is overwritten below.
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        
        //开始攻击
        float 随机值 = Random.value;
        _目标位置 = _Data._Pos_追击目标位置;
        // One roll decides: within 2 units vertically and under 0.35 gives 回旋镖; otherwise under
        // 0.7 with an enemy in range gives 跳劈; anything else gives 3连. Example: vertical gap 3,
        // roll 0.2, enemy in range gives 跳劈.
        if (Mathf.Abs(_Mono.transform.position.y - _目标位置.y) < 2 && 随机值<0.35f)
        {
            _Cor_攻击 = _Data._Mono组件.StartCoroutine(Cor_回旋镖());
        }
        else if (_Data._攻击范围有敌人 && 随机值 < 0.7f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳劈());
        }
        else
        {
            _Cor_攻击=_Mono组件.StartCoroutine(Cor_跳跃突进3连());
        }

    }
    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        // Runs on every exit, whether the routine finished or was cut off, putting drag back and
        // re-enabling collision between layers 6 and 3.
        _Rb2D.drag = _Data._StartDrag;

        //启用碰撞
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 自己位置 = _Mono.transform.position;
        // Equal positions normalize to zero, so x is not positive and the scale turns negative.
        _攻击方向 = (_目标位置 - 自己位置).normalized;

        //更改朝向
        float _缩放的大小 = Mathf.Abs(_Mono.transform.localScale.x);
        // Keeps the scale magnitude and sets only the x sign: x -2 with a target to the right
        // gives (2, 2, 2).
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 * _缩放的大小 : -1 * _缩放的大小, 1 * _缩放的大小, 1 * _缩放的大小);
    }

    public override void OnUpdate()
    {

    }
    #region 攻击状态方法
    IEnumerator Cor_跳劈()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_1");
        // Yielding a coroutine started on the same component waits for it to finish before the
        // lunge.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        _Rb2D.velocity = _攻击方向*30;
        // 跳劈 lasts about 0.3 + 0.71 = 1.01 s before returning to 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.71f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_跳跃突进3连()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        F_更新攻击方向();

        _Ani.Play("攻击_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));

        // Halts between the first two lunges and the re-aimed last two; the whole routine takes
        // about 3.17 s.
        _Rb2D.velocity = Vector2.zero;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.72f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_回旋镖()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_3");
        // Waits the clip length stored under 攻击_3, then goes to 追击 rather than 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Data._Dict_Anis_name_time["攻击_3"]));

        _Mono.ChangeState(EnemyStateName_Type.追击);
    }

    #endregion
}
