/*
 * Extends the first attack state with three projectile moves that spawn prefabs held by
 * EnemyAI_大呱呱2. F_攻击 picks one of these moves 40% of the time and otherwise falls back to the
 * inherited 出招逻辑, so the six base moves remain available. Each new move writes the shared damage,
 * plays an animation, spawns its projectiles and then switches to 站立.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyState_大呱呱2_攻击 : EnemyState_大呱呱1_攻击
{
    //1-口吐闪电
    //2-追踪闪电
    //3-落雷
    private DataInfo_Enemy招式数值 口吐闪电;
    private DataInfo_Enemy招式数值 追踪闪电;
    private DataInfo_Enemy招式数值 落雷;
    private EnemyAI_大呱呱2 _Mono_大呱呱2;
    /// <summary>
    /// base.Init loads records 5001–5006 first. The cast requires data._Mono to be an EnemyAI_大呱呱2.
    /// </summary>
    public override EnemyState_Base Init(Enemy_StateData_Base data)
    {
        base.Init(data);
        口吐闪电 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5101);
        追踪闪电 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5102);
        落雷 = MyDataManager.Instance._SOData_Enemy.F_招式数值(5103);
        _Mono_大呱呱2 = ((EnemyAI_大呱呱2)data._Mono);
        return this;
    }

    protected override void F_攻击()
    {
        if (_Cor_攻击 != null)
        {
            _Data._Mono组件.StopCoroutine(_Cor_攻击);
        }

        Vector2 my = _Mono.transform.position;
        _目标位置 = _Data._Pos_追击目标位置;
        // Overall odds are 16% 追踪闪电, 16% 口吐闪电, 8% 落雷 and 60% inherited logic.
        if (Random.value < 0.4f)
        {
            //少弄点
            float 随机概率 = Random.value;
            if (随机概率 < 0.4f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_追踪闪电());
            }
            else if (随机概率 < 0.8f)
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_口吐闪电());
            }
            else
            {
                _Cor_攻击 = _Mono组件.StartCoroutine(Cor_落雷());
            }
        }
        else
        {
            F_大大呱呱1出招逻辑();
        }
    }

    /// <summary>
    /// 生成闪电
    /// </summary>
    protected IEnumerator Cor_口吐闪电()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 口吐闪电._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 口吐闪电._击退力度;
        _Ani.Play("引导_类型_1");
        F_更新攻击方向();
        Debug.LogError($">>>>{nameof(Cor_口吐闪电)}");
        int 小闪电数量 = 15;
        AudioManager.Instance.F_Play_SFX_呱呱释放电球();
        AudioManager.Instance.F_Play_SFX_呱呱释放电球();
        for (int i = 0; i < 小闪电数量; i++)
        {
            var 小闪电 = UnityEngine.Object.Instantiate(_Mono_大呱呱2._小闪电Prefab, _Mono组件.transform.position, Quaternion.identity);
            // 360 / 16 is integer division and gives 22 degrees per step, so the 15 bolts span 0
            // to 308 degrees. The (sin, cos) form makes angle 0 point along +y.
            var 角度 = 360 / (小闪电数量 + 1) * i * Mathf.Deg2Rad;
            Vector2 焦距 = new Vector2(Mathf.Sin(角度), Mathf.Cos(角度));
            小闪电.F_Init(焦距, _Mono组件._C_攻击判断._伤害);
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.75f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
        yield break;
    }

    protected IEnumerator Cor_追踪闪电()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 追踪闪电._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 追踪闪电._击退力度;
        _Ani.Play("引导_类型_2");
        F_更新攻击方向();
        Debug.LogError($">>>>{nameof(Cor_追踪闪电)}");
        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        // The count is the record's _击退力度 truncated to an int, so 3.7 gives 3 bolts. A value of
        // zero or less fires none.
        int 小闪电数量 = (int)追踪闪电._击退力度;
        for (int i = 0; i < 小闪电数量; i++)
        {
            // Here F_更新攻击方向 only sets the facing. The aim is then recomputed from the mouth, so
            // each bolt heads for the target's current position.
            F_更新攻击方向();
            _目标位置 = _Data._Pos_追击目标位置;
            Vector2 我位置 = _Mono_大呱呱2._Tsf_嘴巴.position;
            _攻击方向 = (_目标位置 - 我位置).normalized;
            AudioManager.Instance.F_Play_SFX_呱呱释放电球();
            var 小闪电 = UnityEngine.Object.Instantiate(_Mono_大呱呱2._小闪电Prefab, _Mono_大呱呱2._Tsf_嘴巴.position, Quaternion.identity);
            小闪电.F_Init(_攻击方向, _Mono组件._C_攻击判断._伤害);
            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.1f));
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.25f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }

    protected IEnumerator Cor_落雷()
    {
        _Mono组件._C_攻击判断._伤害 = _Mono._Data._Atk * 落雷._伤害系数;
        _Mono组件._C_攻击判断._击退力度 = 落雷._击退力度;
        _Ani.Play("引导_类型_1");
        F_更新攻击方向();
        Debug.LogError($">>>>{nameof(Cor_落雷)}");

        int 落雷数量 = (int)落雷._击退力度;
        for (int i = 0; i < 落雷数量; i++)
        {
            // Only odd indices play the sound, so every second strike has audio.
            if ((i & 1) == 1)
            {
                AudioManager.Instance.F_Play_SFX_呱呱电流();
            }

            // The integer Random.Range gives offsets of -18 to 17 horizontally and -9 to 8
            // vertically around the boss.
            Vector2 位置 = (Vector2)_Mono组件.transform.position + new Vector2(Random.Range(-18, 18), Random.Range(-9, 9));
            var 落雷 = UnityEngine.Object.Instantiate(_Mono_大呱呱2._落雷Prefab, 位置, Quaternion.identity);

            // The float damage is copied when the strike spawns, so later writes to _C_攻击判断 do not
            // change it.
            落雷._伤害 = _Mono组件._C_攻击判断._伤害;

            yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.06f));
        }

        yield return _Data._Mono组件.StartCoroutine(Cor_用于子类延迟等待(0.35f));
        _Mono.ChangeState(EnemyStateName_Type.站立);
    }
}
