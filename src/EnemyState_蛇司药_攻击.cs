/*
 * Attack state for 蛇司药. It mixes a triple headbutt lunge with a throw of three poison bottles.
 * Init caches the owner and two move-data entries, and OnEnter picks the attack and runs it as a
 * coroutine on the host component. Each attack ends by switching back to standing, and OnExit
 * stops it and restores drag and layer collision.
 */
using BELTELIO;
using System.Collections;
using UnityEngine;

public class EnemyState_蛇司药_攻击 : EnemyState_狼剑客
{
    EnemyAI_蛇司药 _Mono蛇司药;
    Vector2 _目标位置;
    Vector2 _攻击方向;
    DataInfo_Enemy招式数值 毒液;
    DataInfo_Enemy招式数值 毒液其他参数;

    Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // This cast requires the state to be owned by EnemyAI_蛇司药, which supplies the bottle
        // prefab and hand transform.
        _Mono蛇司药 = (EnemyAI_蛇司药)data._Mono;

        // Both move entries are read once here and reused for every throw.
        毒液 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5305);
        毒液其他参数 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5302);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        _Rb2D.velocity = Vector2.zero;
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk;

        float random = Random.value;
        Vector2 pos = _Mono.transform.position;

        // In melee range the choice is 50/50 between headbutt and poison. Out of range the state
        // always throws poison.
        if (_Data._攻击范围有敌人)
        {
            if (random < 0.5f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_磕头());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_毒());
            }
        }
        else
        {
            _Cor_攻击 = _Mono组件.StartCoroutine(Cor_毒());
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

        Physics2D.IgnoreLayerCollision(6, 3, false);
    }

    private protected void F_更新攻击方向()
    {
        _目标位置 = _Data._Pos_追击目标位置;
        Vector2 pos = _Mono.transform.position;
        _攻击方向 = (_目标位置 - pos).normalized;
        float s = Mathf.Abs(_Mono.transform.localScale.x);
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? s : -s, s, s);
    }

    public override void OnUpdate()
    {
        
    }

    /// <summary> 生成一个毒液 </summary>
    private void F_生成一个毒液(Vector2 目标位置)
    {
        var m = GameObject.Instantiate(_Mono蛇司药._蛇司药毒瓶, _Mono蛇司药._Tsf_手.position, Quaternion.identity);

        // Each bottle lands within a 1.5×0.75 ellipse around its aim point.
        Vector2 random = Random.insideUnitCircle * 1.5f;
        random.y *= 0.5f;
        // Damage is _Atk times 毒液._伤害系数. The fourth argument is a random value between 毒液其他参数's
        // two fields, which serve here as range bounds.
        m.F_Init(目标位置 + random, _Mono._Data._Atk * 毒液._伤害系数, 毒液._击退力度, Random.Range(毒液其他参数._伤害系数, 毒液其他参数._击退力度), 2);
    }

    /// <summary> 磕头 </summary>
    IEnumerator Cor_磕头()
    {
        // Each of the three rounds winds up for 0.2–0.4 s and then lunges at speed 20 for 0.375 s.
        // With the final 0.1 s, the whole move takes 1.825–2.425 s.
        for (int i = 0; i < 3; i++)
        {
            F_更新攻击方向();
            _Ani.Play("攻击_磕头_1");
            float random = Random.Range(0.2f, 0.4f);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(random));

            _Ani.Play("攻击_磕头_2");
            // The lunge re-aims after the windup so it follows the target.
            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 20;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.375f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary> 毒 </summary>
    IEnumerator Cor_毒()
    {
        F_更新攻击方向();
        _Ani.Play("攻击_毒");
        // _目标位置 is the one sampled before this 0.3 s windup, so the throw aims where the target
        // was.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));

        Vector2 自身位置 = _Mono.transform.position;
        // The three bottles fan out: one at the target and two aimed at the target point rotated
        // by +35° and −35° via VectorExts.Rotate, which also receives the enemy's own position.
        F_生成一个毒液(VectorExts.Rotate(_目标位置, 35f, 自身位置));
        F_生成一个毒液(_目标位置);
        F_生成一个毒液(VectorExts.Rotate(_目标位置, -35f, 自身位置));
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.53f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
