/*
 * Attack state for 大呱呱4, built on the 大呱呱1 attack. Init loads four move records by id. Each attack
 * stops any running attack coroutine and snapshots the chase target. There is a 50% chance of
 * falling back to the parent's move logic, 20% poison and 30% laser. Both new moves end by
 * returning to 站立.
 */
using System.Collections;
using UnityEngine;
using BELTELIO;

/// <summary>
/// 大呱呱4_状态_攻击
/// </summary>
public class EnemyState_大呱呱4_攻击 : EnemyState_大呱呱1_攻击
{
    private DataInfo_Enemy招式数值 毒液;
    /// <summary>
    /// Its _伤害系数 and _击退力度 are used as the min and max of a random range passed to each poison
    /// bottle.
    /// </summary>
    private DataInfo_Enemy招式数值 毒液其他参数;
    /// <summary>
    /// Its two values bound the random extra bottle count.
    /// </summary>
    private DataInfo_Enemy招式数值 毒液其他参数2;
    /// <summary>
    /// _击退力度 here sets both the laser knockback and the number of shots.
    /// </summary>
    private DataInfo_Enemy招式数值 激光;

    EnemyAI_大呱呱4 _Mono_大呱呱4;
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);

        毒液 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(5301);
        毒液其他参数 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(5302);
        激光 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(5303);
        毒液其他参数2 = BELTELIO_MonoSingleton<MyDataManager>.Instance._SOData_Enemy.F_招式数值(5304);
        _Mono_大呱呱4 = (EnemyAI_大呱呱4)data._Mono;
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

        if (Random.value < 0.5f)
        {
            if (Random.value < 0.4f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_毒液());
               
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_激光());
            }
           
        }
        else
        {
            F_大大呱呱1出招逻辑();
        }
    
    }

    void F_生成一个毒液()
    {
        // The offset is an ellipse up to 6 wide and 3 tall around the target. The bottle spawns 10
        // units above its landing point.
        Vector2 addPos = Random.insideUnitCircle *6;
        addPos.y *= 0.5f;
        C_蛇司药毒瓶 obj = GameObject.Instantiate(_Mono_大呱呱4._蛇司药毒瓶, _目标位置 + new Vector2(0,10) + addPos, Quaternion.identity);
        obj.F_Init(_目标位置 + addPos, _Mono._Data._Atk * 毒液._伤害系数,
            毒液._击退力度, Random.Range(毒液其他参数._伤害系数, 毒液其他参数._击退力度), 2);
    }

    /// <summary>
    /// 出招逻辑_毒液
    /// </summary>
    /// <returns></returns>
    protected IEnumerator Cor_毒液()
    {
        _Ani.Play("引导_类型_1");
        F_更新攻击方向();
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        // For example, a range of 2 to 3.5 rolling 2.4 gives 1 + 3 = 4 bottles, spaced 0.1 s
        // apart.
        var 毒液数量 = 1 + Mathf.CeilToInt(Random.Range(毒液其他参数2._伤害系数, 毒液其他参数2._击退力度));
        for (int i = 0; i < 毒液数量; i++)
        {
            F_生成一个毒液();
            yield return _Data._Mono组件.StartCoroutine(
            Cor_用于子类延迟等待(0.1f));
        }

        yield return _Data._Mono组件.StartCoroutine(
              Cor_用于子类延迟等待(0.25f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    /// <summary>
    /// 出招逻辑_激光
    /// </summary>
    /// <returns></returns>
    protected IEnumerator Cor_激光()
    {
        // Damage is set on the attack judge first so that each laser below can copy it.
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 激光._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 激光._击退力度;
        _Ani.Play("引导_类型_2");
        F_更新攻击方向();
        // The value is truncated, so 3.9 gives 3 shots.
        var 激光数量 = (int)激光._击退力度;
        for (int i = 0; i < 激光数量; i++)
        {
            // Each shot re-aims from the mouth at the current chase target, so later shots follow
            // movement.
            _目标位置 = _Data._Pos_追击目标位置;
            Vector2 iniPos = _Mono_大呱呱4._Tsf_嘴巴.position;
            _攻击方向 = (_目标位置 - iniPos).normalized;
            BELTELIO_MonoSingleton<AudioManager>.Instance.F_Play_SFX_呱呱释放电球();
            GameObject.Instantiate(_Mono_大呱呱4._激光_Prefab, _Mono_大呱呱4._Tsf_嘴巴.position, Quaternion.identity).F_Init(_攻击方向, _Mono组件._C_攻击判断._伤害);
            yield return _Data._Mono组件.StartCoroutine(
          Cor_用于子类延迟等待(0.35f));
        }
        
        yield return _Data._Mono组件.StartCoroutine(
              Cor_用于子类延迟等待(0.35f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }


}
