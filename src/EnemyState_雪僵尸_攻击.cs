/*
 * Runs the snow zombie's attack as a random combo of dash moves, then returns to stand. A shared
 * serial, _攻击序号, is bumped on exit or re-entry while _Cor_攻击 is set. Each move records the serial
 * before its wind-up and skips its dash if the value has changed. Moves 1 and 2 are public so the
 * death state can replay them.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EnemyState_雪僵尸_攻击 : EnemyState_狼剑客
{ 
    private Vector2 _目标位置;
    private Vector2 _攻击方向;
    private Coroutine _Cor_攻击;
    private int _攻击序号;
    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;  
        if(_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            // Bumping the serial makes any move still waiting abandon its dash.
            _攻击序号++;
        }
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;
        
        _Cor_攻击 = _Data._Mono组件.StartCoroutine(F_攻击());
    }
    IEnumerator F_攻击()
    {
        var random = Random.value; 
        // The weights are 20% for a single move (each about a third), 50% for one of four two-move
        // orders (25% each) and 30% for the full 1-2-3 chain.
        if( random< 0.2f)
        {
            random = Random.value;
            if(random < 0.33f)
            {
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_1());
            }
            else if(random < 0.66f)
            {
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_2());
            }
            else  
            {
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_3());
            }

        }
        else if(random < 0.7f)
        {
            random = Random.value;
            if(random < 0.25f)
            {
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_1());
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_2());
            }
            else if(random < 0.5f)
            {
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_1());
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_3());
            }
            else if(random < 0.75f)
            { 
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_2());
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_1());
            }
            else  
            {
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_2());
                yield return _Data._Mono组件.StartCoroutine(Cor_攻击_3());
            }
        }
        else
        {
            yield return _Data._Mono组件.StartCoroutine(Cor_攻击_1());
            yield return _Data._Mono组件.StartCoroutine(Cor_攻击_2());
            yield return _Data._Mono组件.StartCoroutine(Cor_攻击_3());
        }
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    public override void OnExit()
    {
        if(_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
            _攻击序号++;
        }
        _Rb2D.drag = _Data._StartDrag;
        // Restores drag and re-enables collision between layers 6 and 3 on every exit.
        Physics2D.IgnoreLayerCollision(6,3,false);
    }
    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        var pos = (Vector2)_Mono.transform.position;
        // The result is a zero vector if the zombie stands on the target, and facing then goes to
        // the negative side.
        _攻击方向 = (_目标位置 - pos).normalized;
        float scale = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x >0 ? scale : -scale, scale, scale);
    }
    public override void OnUpdate()
    {    
    }
    /// <summary>
    /// Move 1 takes a 0.25 s wind-up plus 0.63 s after the dash, 0.88 s in all. Move 2 takes 0.84 s
    /// and move 3 takes 1.05 s.
    /// </summary>
    public IEnumerator Cor_攻击_1()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_1");
        int 序号 = _攻击序号;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        // The move runs as its own coroutine and is not stopped with _Cor_攻击, so this check keeps
        // a stale dash from firing after the combo was cancelled.
        if(序号 != _攻击序号) yield break;
        _Rb2D.velocity =  _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.63f));
    }
    public IEnumerator Cor_攻击_2()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_2");
        int 序号 = _攻击序号;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        if(序号 != _攻击序号) yield break;
        _Rb2D.velocity =  _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.59f));
    }
    IEnumerator Cor_攻击_3()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_3");
        int 序号 = _攻击序号;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.5f));
        if(序号 != _攻击序号) yield break;
        _Rb2D.velocity =  _攻击方向 * 20;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
    }
}
