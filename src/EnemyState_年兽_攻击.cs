/*
 * Attack state for the 年兽. On entry it zeroes velocity, saves drag and starts one attack coroutine
 * chosen by distance to the chase target. Beyond 8 units it picks 泥头车 or 飞扑 at 50/50, otherwise 咆哮
 * or 踩踏. Each attack writes Atk × its coefficient and its knockback into the shared attack
 * checker, drives Rigidbody2D velocity in timed steps and ends by switching to 站立. OnExit stops
 * the running coroutine, restores the saved drag and turns collision between layers 6 and 3 back
 * on.
 */
using System.Collections;
using UnityEngine;
using BELTELIO;
public class EnemyState_年兽_攻击 : EnemyState_Boss
{
    private EnemyAI_年兽 _Mono_年兽;
    //年兽的攻击招式
    //①、咆哮
    DataInfo_Enemy招式数值 咆哮;
    //②、踩踏
    DataInfo_Enemy招式数值 踩踏;
    //③、飞扑
    DataInfo_Enemy招式数值 飞扑;
    //④、泥头车
    DataInfo_Enemy招式数值 泥头车;

    //攻击的目标位置
    Vector2 _目标位置;
    //攻击的方向向量
    Vector2 _攻击方向;

    Coroutine _Cor_攻击;

    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        // The cast requires data._Mono to be an EnemyAI_年兽 and throws InvalidCastException
        // otherwise.
        _Mono_年兽 = (EnemyAI_年兽)data._Mono;
        // Move values are fetched once at Init, so data changes made later are not seen by this
        // state instance.
        咆哮 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(8001);
        踩踏 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(8002);
        飞扑 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(8003);
        泥头车 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(8004);
        return base.Init(data);
    }

    float _EnterDrag;
    public override void OnEnter()
    {
        _Rb2D.velocity=Vector2.zero;
        // This drag is put back in OnExit whatever an attack did to it.
        _EnterDrag = _Rb2D.drag;
        F_攻击();
    }

    public override void OnExit()
    {
        if (_Cor_攻击!=null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
            _Cor_攻击 = null;
        }
        _Rb2D.drag = _EnterDrag;
        Physics2D.IgnoreLayerCollision(6,3,false);
    }

    public override void OnUpdate()
    {

    }
    private void F_攻击()
    {
        //停止原有协程
        if (_Cor_攻击!=null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        //1、计算自己到玩家的距离，前提是已经发现敌人了，视野范围有敌人为真
        Vector2 curr_pos=_Mono.transform.position;
        _目标位置=_Data._Pos_追击目标位置;
        //2、距离较远时选择冲刺类招式
        if (Vector2.Distance(curr_pos,_目标位置)>8)
        {
            //选择1个
            if (Random.value<0.5f) _Cor_攻击 = _Mono组件.StartCoroutine(Cor_泥头车());
            else _Cor_攻击 = _Mono组件.StartCoroutine(Cor_飞扑());
        }
        else
        {//1、咆哮，2、踩踏
            if (Random.value<0.5f) _Cor_攻击 = _Mono组件.StartCoroutine(Cor_咆哮());
            else _Cor_攻击 = _Mono组件.StartCoroutine(Cor_踩踏());
        }
    }
    /// <summary>
    /// 更新攻击方向
    /// </summary>
    private void F_更新攻击方向()
    {
        //根据玩家方位进行翻转，如果方向的x大于0则翻转为1,否则翻转为-1
        _目标位置=_Data._Pos_追击目标位置;
        Vector2 curr_pos=_Mono.transform.position;
        // If the target sits exactly on the boss, normalized gives zero, so dashes have no speed
        // and the facing falls to -1.
        _攻击方向 = (_目标位置 - curr_pos).normalized; // 计算方向向量
        _Mono.transform.localScale = new Vector3(_攻击方向.x > 0 ? 1 : -1, 1f, 1f);
    }
    private IEnumerator Cor_咆哮()
    {
        _Ani.Play("咆哮");
        _Mono组件._C_攻击判断._伤害=_Mono._Data._Atk * 咆哮._伤害系数;
        _Mono组件._C_攻击判断._击退力度=咆哮._击退力度;

        _Rb2D.velocity = Vector2.zero;
        // Roar stands still for the 2 s wait and then returns to 站立.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(2f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private IEnumerator Cor_踩踏()
    {
        _Ani.Play("踩踏");
        _Mono组件._C_攻击判断._伤害=_Mono._Data._Atk * 踩踏._伤害系数;
        _Mono组件._C_攻击判断._击退力度=踩踏._击退力度;
        _Rb2D.velocity = Vector2.zero;
        // Two leaps at 25 units/s, each re-aimed at the target just before it, lasting about 1.7 s
        // in total.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.3f));
        _Rb2D.velocity = _攻击方向*25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.4f));
        //第二段
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        _Rb2D.velocity = _攻击方向*25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.6f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
    private IEnumerator Cor_泥头车()
    {
        _Ani.Play("龙车");

        _Mono组件._C_攻击判断._伤害=_Mono._Data._Atk * 泥头车._伤害系数;
        _Mono组件._C_攻击判断._击退力度=泥头车._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        //直线冲刺
        for (int i = 0; i < 8; i++)
        {
            _Rb2D.velocity = _攻击方向*30f;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.15f));
        }
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        _Mono.ChangeState(EnemyStateName_Type.站立);

    }
    private IEnumerator Cor_飞扑()
    {
        _Ani.Play("飞扑");

        _Mono组件._C_攻击判断._伤害=_Mono._Data._Atk * 飞扑._伤害系数;
        _Mono组件._C_攻击判断._击退力度=飞扑._击退力度;
        _Rb2D.velocity = Vector2.zero;
        F_更新攻击方向();
        // After a 0.9 s windup come three pushes re-aimed 0.2 s apart, and a final push keeps the
        // last direction for 0.55 s, about 2.05 s in total.
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.9f));
        _Rb2D.velocity = _攻击方向*25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向*25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        F_更新攻击方向();
        _Rb2D.velocity = _攻击方向*25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.2f));
        _Rb2D.velocity = _攻击方向*25f;
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.55f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

}
