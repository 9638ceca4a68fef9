/*
 * Attack state choosing between two coroutine combos on entry; each aims at the chase target,
 * plays a clip, pushes _Rb2D with timed velocity bursts and returns to 站立, while OnExit stops the
 * running combo and restores drag and layer collision.
 */
using System.Collections;
using UnityEngine;

public class EnemyState_支应僧_攻击 : EnemyState_狼剑客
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
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        //开始攻击
        float 随机值 = Random.value;
        // With an enemy in range a roll under 0.8 picks 二连, 80% of the time; without one 跳劈 always
        // runs.
        if (_Data._攻击范围有敌人 && 随机值 < 0.8f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连());
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳劈());

        }
    }
    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        _Rb2D.drag = _Data._StartDrag;

        //启用碰撞
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 自己位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 自己位置).normalized;

        //更改朝向
        float _缩放的大小 = Mathf.Abs(_Mono.transform.localScale.x);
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
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        // Both lunges at speed 20 use the direction fixed at the start; total about 1.15 s.
        _Rb2D.velocity = _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_二连()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_2");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        // 二连 re-aims before each lunge, so the faster burst at 30 follows a moving target; total
        // about 1.35 s.
        F_更新攻击方向();

        _Rb2D.velocity = _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.65f));
        F_更新攻击方向();

        _Rb2D.velocity = _攻击方向 * 30;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.45f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    #endregion
}
