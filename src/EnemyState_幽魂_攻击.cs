/*
 * Ghost boss attack state. On entry there is a 15% chance of 震荡波四连, which then has a 50% chance of
 * ending with a non-chaining 龟派气功. Otherwise it runs a combo of 3 to 5 random moves. F_连击 counts
 * the move and starts one of five coroutines. Each coroutine waits a frame, sets damage and
 * knockback, faces or lunges toward the target, plays its animation and waits. It then calls
 * F_判断是否有后续, which chains the next move or returns to 站立. _Cor_攻击 always holds the latest
 * coroutine so OnExit can stop it.
 */
using System.Collections;
using UnityEngine;
using BELTELIO;
public class EnemyState_幽魂_攻击 : EnemyState_Boss
{
    DataInfo_Enemy招式数值 双峰贯耳;
    DataInfo_Enemy招式数值 扫地;
    DataInfo_Enemy招式数值 磕头;
    DataInfo_Enemy招式数值 震荡波_一段;
    DataInfo_Enemy招式数值 震荡波_四连;
    DataInfo_Enemy招式数值 龟派气功_释放;
    Vector2Int _Ran连击次数 = new Vector2Int(3, 6);
    Coroutine _Cor_攻击;

    //连击次数相关
    int _连击次数;
    int _Max连击次数;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        双峰贯耳 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(1001);
        扫地 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(1002);
        磕头 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(1003);
        震荡波_一段 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(1004);
        震荡波_四连 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(1005);
        龟派气功_释放 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(1006);
        return base.Init(data);
    }

    public override void OnEnter()
    {
        F_攻击();
    }

    public override void OnExit()
    {
        if (_Cor_攻击!=null)
        {
            _Mono.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
    }

    public override void OnUpdate()
    {

    }
    private void F_攻击()
    {
        //有很低的概率选择震荡波_四连，否则进行连击
        if (Random.value < 0.15f) _Cor_攻击 = _Mono.StartCoroutine(Cor_震荡波四连());
        else
        {
            _连击次数 = 0;
            // The integer Random.Range excludes its max, giving 3, 4 or 5. With 3, moves 1 and 2
            // get 有后续 true and move 3 gets false, so exactly three moves run.
            _Max连击次数 = Random.Range(_Ran连击次数.x, _Ran连击次数.y);
            F_连击();
        }
    }
    private void F_连击()
    {
        _连击次数++;
        bool 有后续 = _连击次数 < _Max连击次数;
        _Ani.Play("New State");
        // The integer range 0..4 maps onto the five cases, so the default branch is not reached.
        switch (Random.Range(0, 5))
        {
            case 0: _Cor_攻击 = _Mono.StartCoroutine(Cor_龟派气功(有后续)); break;
            case 1: _Cor_攻击 = _Mono.StartCoroutine(Cor_双峰贯耳(有后续)); break;
            case 2: _Cor_攻击 = _Mono.StartCoroutine(Cor_扫地(有后续)); break;
            case 3: _Cor_攻击 = _Mono.StartCoroutine(Cor_磕头(有后续)); break;
            case 4: _Cor_攻击 = _Mono.StartCoroutine(Cor_震荡波_一段(有后续)); break;
            default: throw new System.Exception("为什么回报错？");
        }
    }
    private void F_判断是否有后续(bool 有后续)
    {
        if (有后续) F_连击();
        else _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private void F_攻击朝向和冲力(float 冲力)
    {
        Vector2 posA = _Mono.transform.position;
        Vector2 posB = _Data._Pos_追击目标位置;
        bool 是否面朝右方 = posB.x > posA.x; // 计算是否面朝右方
        _Rb2D.velocity = Vector2.zero;
        // Velocity is 4 × 冲力 toward the target, so 冲力 10 gives 40 units/s. The 0 used by 龟派气功 and
        // 震荡波_一段 stops the ghost but still turns it.
        _Rb2D.velocity = 4 * 冲力 * (posB - posA).normalized; // 计算方向向量
        _Mono.transform.localScale = new Vector3(是否面朝右方 ? 1 : -1, 1f, 1f);
    }

    //攻击动作，使用播放动画的方案
    private IEnumerator Cor_震荡波四连()
    {
        yield return null;

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 震荡波_四连._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 震荡波_四连._击退力度;

        // Fixed-length moves take their wait from the animation-length dictionary, and a missing
        // key throws KeyNotFoundException.
        _Timer = _Data._Dict_Anis_name_time["震荡波_四连"];
        _Ani.Play("震荡波_四连");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));
        //50%概率接一个龟派气功
        if (Random.value > 0.5f) _Cor_攻击 = _Mono.StartCoroutine(Cor_龟派气功(false));
        else _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    private IEnumerator Cor_龟派气功(bool 有后续)
    {
        yield return null;

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 龟派气功_释放._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 龟派气功_释放._击退力度;

        F_攻击朝向和冲力(0);


        // The charge lasts a random 0.6–1.5 s and the release 0.8–1.2 s, so this move's total
        // length varies per use.
        _Timer = Random.Range(0.6f, 1.5f);
        _Ani.Play("龟派气功_蓄力");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));


        _Timer = Random.Range(0.8f, 1.2f);
        _Ani.Play("龟派气功_释放");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));
        F_判断是否有后续(有后续);
    }
    private IEnumerator Cor_双峰贯耳(bool 有后续)
    {
        yield return null;

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 双峰贯耳._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 双峰贯耳._击退力度;

        F_攻击朝向和冲力(10);

        _Timer = _Data._Dict_Anis_name_time["双峰贯耳"];
        _Ani.Play("双峰贯耳");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));
        F_判断是否有后续(有后续);
    }
    private IEnumerator Cor_扫地(bool 有后续)
    {
        yield return null;

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 扫地._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 扫地._击退力度;

        F_攻击朝向和冲力(10);

        _Timer = _Data._Dict_Anis_name_time["扫地"];
        _Ani.Play("扫地");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));
        F_判断是否有后续(有后续);
    }
    private IEnumerator Cor_磕头(bool 有后续)
    {
        yield return null;

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 磕头._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 磕头._击退力度;

        F_攻击朝向和冲力(10);

        _Timer = _Data._Dict_Anis_name_time["磕头"];
        _Ani.Play("磕头");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));
        F_判断是否有后续(有后续);
    }
    private IEnumerator Cor_震荡波_一段(bool 有后续)
    {
        yield return null;

        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 震荡波_一段._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 震荡波_一段._击退力度;

        F_攻击朝向和冲力(0);

        _Timer = _Data._Dict_Anis_name_time["震荡波_一段"];
        _Ani.Play("震荡波_一段");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(_Timer));
        F_判断是否有后续(有后续);
    }
}
