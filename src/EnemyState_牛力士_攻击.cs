/*
 * Attack state picking one of three combos on entry, each a coroutine that re-aims at the chase
 * target, plays a clip, sets _Rb2D velocity in timed steps and ends by changing to 站立. _Cor_攻击
 * holds the running combo so a re-entry or OnExit can stop it, and OnExit also restores drag and
 * layer collision.
 */
using System.Collections;
using UnityEngine;

public class EnemyState_牛力士_攻击 : EnemyState_狼剑客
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
        if (_Data._攻击范围有敌人 && Random.value < 0.8f)
        {
            //二连概率60% 四连概率40%
            if (Random.value<0.6f)
            {
                // Two separate rolls: with an enemy in range, 二连 runs with chance 0.8 × 0.6 = 0.48
                // and 四连 with 0.8 × 0.4 = 0.32.
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_二连());
            }
            else
            {
                _Cor_攻击=_Mono组件.StartCoroutine(Cor_四连());
            }          

        }
        else
        {
            // Runs whenever no enemy is in range, and in the remaining 20% of in-range entries.
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳砸());
            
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
    IEnumerator Cor_跳砸()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_跳砸");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));

        // The direction is fixed at the start; speed steps down 20, 18, 16 over two 0.075 s steps,
        // and the jump takes about 0.92 s.
        _Rb2D.velocity = _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.075f));
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.075f));
        _Rb2D.velocity = _攻击方向 * 16;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.52f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    IEnumerator Cor_二连()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_二连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
 
        // Re-aims before each lunge so it tracks a moving target; 二连 lasts about 1.41 s.
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.7f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 10;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.46f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    IEnumerator Cor_四连()
    {
        F_更新攻击方向();

        _Ani.Play("攻击_四连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));

        F_更新攻击方向();
        // Four re-aimed lunges at rising speeds 8, 12, 15 and 18; total about 0.15 + 0.6 + 0.5 +
        // 0.92 + 0.58 = 2.75 s.
        _Rb2D.velocity = _攻击方向 * 8;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 12;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 15;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.92f));

        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 18;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.58f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    #endregion
}
