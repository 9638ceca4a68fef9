/*
 * Attack state for 大呱呱6, built on the 大呱呱1 attack, with a second phase. Outside phase two, each
 * attack has a 30% chance to switch phase, and the switch is forced once more than five ordinary
 * moves have been counted. Switching resets the count, sets the 口吐闪电 damage, plays the transition
 * and marks the AI as phase two. In phase two every attack goes to F_出招.
 */
using System.Collections;
using UnityEngine;
using BELTELIO;

/// <summary>
/// 大呱呱6_状态_攻击
/// </summary>
public class EnemyState_大呱呱6_攻击 : EnemyState_大呱呱1_攻击
{
    private DataInfo_Enemy招式数值 口吐闪电;

   
    EnemyAI_大呱呱6 _Mono_大呱呱6;
    int _非二阶段出招次数;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);

        口吐闪电 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(5101);
        _Mono_大呱呱6 = (EnemyAI_大呱呱6)data._Mono;
        return this;
    }

    protected override void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }
        Vector2 sys = _Mono.transform.position;
        _目标位置 = _Data._Pos_追击目标位置;
        if (!_Mono_大呱呱6._是二阶段)
        {
            // After six counted moves, the seventh call is forced into the phase switch.
            if (_非二阶段出招次数>5)
            {
                F_转阶段();
                return;
            }
            if (Random.value < 0.3f)
            {
                F_转阶段();
            }
            else
            {
                _非二阶段出招次数++;
                F_出招();
            }
            return;
        }
        F_出招();
       
       

    }

    void F_出招()
    {
        // Overall odds are 23.1% for 三连掀地板, 19.8% for 三连推 and 12.1% for 跳砸, with 45% falling to
        // the parent logic.
        if (Random.value < 0.55f)
        {
            var v = Random.value;
            if (v < 0.42f)
            {
                // These two only start animations and leave _Cor_攻击 unchanged.
                _Ani.Play("三连掀地板");
            }
            else if (v < 0.78f)
            {
                _Ani.Play("三连推");
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_跳砸());
            }
        

      
        }
        else
        {
            F_大大呱呱1出招逻辑();
        }
    }

    void F_转阶段()
    {
        _非二阶段出招次数 = 0;
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 口吐闪电._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 口吐闪电._击退力度;
        _Ani.Play("引导_转阶段");
        _Mono_大呱呱6.F_设置阶段(true);
        F_更新攻击方向();
    }

    /// <summary>
    /// 出招逻辑_跳砸
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Cor_跳砸()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 跳砸._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 跳砸._击退力度;
        _Ani.Play("跳跃_砸地姿态");
        // The int range gives 3 to 5 pushes at speed 25, each re-aimed, 0.1 s apart, before the
        // slam.
        var conut = Random.Range(3, 6);
        for(int i=0;i< conut; i++)
        {
            F_更新攻击方向();
            _Rb2D.velocity = _攻击方向 * 25;
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }
        _Ani.Play("砸地");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.8f));

        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
