/*
 * Implements the boss's attack state. On entry it stops the body, remembers its drag and picks a
 * move by distance and chance. The move runs as a coroutine on the enemy's MonoBehaviour. Each
 * move writes damage and knockback into the shared _C_攻击判断 from _Atk and a move record, then plays
 * an animation. Most moves also launch the Rigidbody2D by setting its velocity. Every move ends by
 * switching to 站立. OnExit stops any running move and restores drag and layer collision. Subclasses
 * override F_攻击 or the virtual moves and reuse 出招逻辑.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyState_大呱呱1_攻击 : EnemyState_Boss
{
    protected Vector2 _目标位置;
    protected Vector2 _攻击方向;
    protected Coroutine _Cor_攻击;
    /// <summary>
    /// OnExit restores this value, so a move interrupted while its drag is raised does not leave
    /// that drag behind.
    /// </summary>
    protected float _EnterDrag;

    //1-舌头突击
    //2-咆哮
    //3-跳砸
    //4-巴掌二连
    //5-后蹬腿
    //6-肉蛋葱鸡
    protected DataInfo_Enemy招式数值 舌头突击;
    protected DataInfo_Enemy招式数值 咆哮;
    protected DataInfo_Enemy招式数值 跳砸;
    protected DataInfo_Enemy招式数值 巴掌二连;
    protected DataInfo_Enemy招式数值 后蹬腿;
    protected DataInfo_Enemy招式数值 肉蛋葱鸡;
    /// <summary>
    /// All six move records are loaded by id before base.Init, so every coroutine can read them.
    /// </summary>
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        舌头突击 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5001);
        咆哮 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5002);
        跳砸 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5003);
        巴掌二连 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5004);
        后蹬腿 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5005);
        肉蛋葱鸡 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5006);

        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        _EnterDrag = _Rb2D.drag;

        F_攻击();
    }

    public override void OnExit()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }

        _Rb2D.drag = _EnterDrag;

        // Leaving re-enables collisions between layers 6 and 3, whatever a move has set.
        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    public override void OnUpdate()
    {
    }

    protected virtual void F_攻击()
    {
        // Stopping the referenced coroutine first keeps the new move from running alongside an old
        // one.
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        F_大大呱呱1出招逻辑();
    }

    /// <summary>
    /// 出招逻辑
    /// </summary>
    protected void F_大大呱呱1出招逻辑()
    {
        Vector2 my = _Mono.transform.position;
        _目标位置 = _Data._Pos_追击目标位置;
        var dis = Vector2.Distance(my, _目标位置);

        // Example: a target 12 units away and 0.5 higher gets 舌头突击 80% of the time. The other 20%
        // also fails dis < 10 and goes to the far branch, which picks 肉蛋葱鸡 60% and 跳砸 40%. Within
        // 10 units the split is 35% 三连, 35% 后蹬腿 and 30% 咆哮.
        if (dis < 15 && Mathf.Abs(my.y - _目标位置.y) < 1.2f && Random.value < 0.8f)
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_舌头突击());
        }
        else if (dis < 10)
        {
            float 随机概率 = Random.value;
            if (随机概率 < 0.35f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_三连());
            }
            else if (随机概率 < 0.7f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_后蹬腿());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_咆哮());
            }
        }
        else
        {
            if (Random.value < 0.6f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_肉蛋葱鸡());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳砸());
            }
        }
    }

    /// <summary>
    /// 更新攻击方向
    /// </summary>
    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 我位置 = _Mono.transform.position;
        _攻击方向 = (_目标位置 - 我位置).normalized;
        // 根据方向设置左右
        float absScaleX = Mathf.Abs(_Mono.transform.localScale.x);
        // Facing follows the sign of x, and x == 0 faces left. y and z are set to the same
        // absolute value, so the scale stays uniform.
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? absScaleX : -absScaleX, absScaleX, absScaleX);
    }

    /// <summary>
    /// Makes two speed-35 lunges, then a speed-45 lunge using 跳砸 damage and knockback. The waits
    /// add up to 2.904 s before 站立.
    /// </summary>
    protected IEnumerator Cor_三连()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 巴掌二连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 巴掌二连._击退力度;

        _Ani.Play("三连");
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.254f));
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.200f));
        _Rb2D.velocity = _攻击方向 * 35;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.650f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 35;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 45;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.250f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_舌头突击()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 舌头突击._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 舌头突击._击退力度;
        _Ani.Play("舌头突击");
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.1f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected virtual IEnumerator Cor_跳砸()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;
        _Ani.Play("跳跃");
        //随机次数:3-5
        int conut = Random.Range(3, 6);
        // Each hop re-aims and sets speed 25, 0.1 s apart, so 3 hops take 0.3 s before 砸地.
        for (var i = 0; i < conut; i++)
        {
            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 25;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }

        _Ani.Play("砸地");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_咆哮()
    {
        AudioManager.Instance.F_Play_SFX_波浪咆哮();
        yield return new WaitForSeconds(0.1f);
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 咆哮._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 咆哮._击退力度;
        _Ani.Play("咆哮");
        F_更新攻击方向();

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(1.1f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_后蹬腿()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 后蹬腿._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 后蹬腿._击退力度;
        // The integer Random.Range excludes its upper bound, giving 1 to 3 kicks. Each kick
        // replays 后蹬腿_0 from time 0, winds up for 0.33 s and then dashes at speed 55.
        var 踢次数 = Random.Range(1, 4);
        for (var i = 0; i < 踢次数; i++)
        {
            _Ani.Play("后蹬腿_0", 0, 0);
            F_更新攻击方向();
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.33f));
            _Rb2D.velocity = _攻击方向 * 55;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));
        }

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected virtual IEnumerator Cor_肉蛋葱鸡()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 肉蛋葱鸡._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 后蹬腿._击退力度;
        _Ani.Play("肉蛋葱鸡_0");
        //随机0.6-1
        F_更新攻击方向();
        var a = Random.Range(0.6f, 1f);
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(a));
        // Drag 2 applies only during the 0.32 s dash at speed 55. After that, drag returns to
        // _StartDrag.
        _Rb2D.drag = 2;
        _Ani.Play("肉蛋葱鸡_1");
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向 * 55;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.32f));
        _Rb2D.drag = _Data._StartDrag;
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
